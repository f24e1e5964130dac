/*
 * Scrolls the camera sideways when the mouse sits near the left or right screen edge, within the
 * minX and maxX limits. Speed grows as the cursor gets closer to the edge.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private float minX;
    [SerializeField] private float maxX;
    [Header("Settings")]
    [SerializeField] private float maxMoveSpeed = 3.0f; 
    [SerializeField] private float edgeSize = 50f; 

    private void Update()
    {
        
        var mouseX = Input.mousePosition.x;
        
        float dirX = 0f;
        if (mouseX < edgeSize && transform.position.x > minX)
        {
            // Example: edgeSize 50 and mouseX 10 give dirX = -(1 - 0.2) = -0.8, so with
            // maxMoveSpeed 3 the camera moves left at 2.4 units per second.
            dirX = -(1 - (mouseX / edgeSize));
        }
        
        else if (mouseX > Screen.width - edgeSize && transform.position.x < maxX)
        {
            dirX = 1 - ((Screen.width - mouseX) / edgeSize);
        }
        
        // The limit is checked against the position before this step, so one frame's movement can
        // carry the camera slightly past minX or maxX.
        transform.position += Vector3.right * dirX * maxMoveSpeed * Time.deltaTime;
    }
}

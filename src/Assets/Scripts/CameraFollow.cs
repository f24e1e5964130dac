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
        
        var z = Input.mousePosition.x;
        
        float dirX = 0f;
        if (z < edgeSize && transform.position.x > minX)
        {
            dirX = -(1 - (z / edgeSize));
        }
        
        else if (z > Screen.width - edgeSize && transform.position.x < maxX)
        {
            dirX = 1 - ((Screen.width - z) / edgeSize);
        }
        
        transform.position += Vector3.right * dirX * maxMoveSpeed * Time.deltaTime;
    }
}

/*
 * Aligns the object's forward with the main camera's every LateUpdate, billboard style.
 */
using UnityEngine;

public class SpriteToCamera : MonoBehaviour
{
    void LateUpdate()
    {
        transform.forward = Camera.main.transform.forward;
    }
}

/*
 * A draggable mop that follows the mouse after pick-up and snaps back to its Awake position when
 * dropped.
 */
using UnityEngine;
using RabbitGame.Interfaces;

namespace RabbitGame.Core
{
    public class Mop : MonoBehaviour, IDraggable
    {
        private Vector3 startingPosition;
        private bool IsPicked;
        
        private float zOffset;

        private void Awake()
        {
            startingPosition = transform.position;
        }

        public void OnPickUp()
        {
            Debug.Log("Взял швабру");
            IsPicked = true;
            
            // Depth comes from the start position, so while dragged the mop moves on the plane at
            // that camera distance.
            zOffset = Camera.main.WorldToScreenPoint(startingPosition).z;
        }

        private void Update()
        {
            if (IsPicked)
            {
                Vector3 mousePos = new Vector3(
                    Input.mousePosition.x,
                    Input.mousePosition.y,
                    zOffset
                );
                
                // Runs every frame while picked, with the stored depth as the z value so the
                // result is not pinned to the camera plane.
                transform.position = Camera.main.ScreenToWorldPoint(mousePos);
            }
        }

        public void OnDrop()
        {
            transform.position = startingPosition;
            Debug.Log("Бросил швабру");
            IsPicked = false;
        }
        
    }
}

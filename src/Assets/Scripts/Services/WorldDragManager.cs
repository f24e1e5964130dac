/*
 * Mouse-driven drag and drop in the 3D world, active only while the game is not paused and no
 * mini-game is open. A left press raycasts up to 100 units against dragMask and picks up the
 * IDraggable hit. The release raycasts against dragZoneMask and hands the item to an IDropTarget
 * that accepts it. The draggable moves itself, so this class only tracks what is held.
 */
using RabbitGame.Interfaces;
using RabbitGame.UI;
using UnityEngine;

namespace RabbitGame.Services
{
	public class WorldDragManager : MonoBehaviour
	{
		private Camera cam;
		private IDraggable currentDraggable;
		private Transform draggedTransform;
		private Vector3 startPosition;
		private float zOffset;

		[SerializeField] LayerMask dragMask;
		[SerializeField] LayerMask dragZoneMask;

		void Awake()
		{
			cam = Camera.main;
		}

		void Update()
		{
            if (LevelManager.Instance.IsPaused)
                return;

            if (UIManager.Instance.IsMiniGameOpen)
                return;

            if (Input.GetMouseButtonDown(0))
			{
				TryPickUp();
			}

			if (Input.GetMouseButtonUp(0) && currentDraggable != null)
			{
				Drop();
			}
		}

		void TryPickUp()
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out RaycastHit hit, 100f, dragMask))
			{
				if (hit.collider.TryGetComponent(out IDraggable dragObj))
				{
					currentDraggable = dragObj;
					draggedTransform = hit.collider.transform;
					startPosition = draggedTransform.position;
					zOffset = cam.WorldToScreenPoint(startPosition).z;
					dragObj.OnPickUp();
				}
			}
		}

		void Drop()
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out RaycastHit hit, 100f, dragZoneMask))
			{
                if (hit.collider.TryGetComponent(out IDropTarget target) && target.CanAccept(currentDraggable))
                {
                    // Accept runs before OnDrop, so a Pot is reparented to its new anchor first
                    // and OnDrop then zeroes its local position onto it.
                    target.Accept(currentDraggable);
                    currentDraggable.OnDrop();
                    Reset();
                }
                else
                {
                    // Every other outcome still calls OnDrop, so a Pot snaps back onto its current
                    // parent.
                    currentDraggable.OnDrop();
                    Reset();
                }
            }
			else
            {
                currentDraggable.OnDrop();
                Reset();
            }
        }

        void Reset()
        {
            currentDraggable = null;
            draggedTransform = null;
        }
	}
}

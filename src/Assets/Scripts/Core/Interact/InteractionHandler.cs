/*
 * Each frame, unless the level is paused or a mini-game is open, casts a ray from the mouse to
 * find an interactable on the chosen layer within range. It tracks the hovered object so enter and
 * exit fire once per change, and calls Interact on a left click. The prompt UI is then updated
 * from a separate raycast.
 */
using RabbitGame.Interfaces;
using RabbitGame.UI;
using UnityEngine;

namespace RabbitGame.Core.Interact
{
    public class InteractionHandler : MonoBehaviour
    {
        [SerializeField] private Camera _camera;
        [SerializeField] private float interactionDistance = 3f;

        [SerializeField] private LayerMask interactableLayer;
        
        private IInteractable _currentInteractable;

        private void Update()
        {
            // While paused or in a mini-game, the hover stays as it was and no exit is sent.
            if(LevelManager.Instance.IsPaused) return;
            if(UIManager.Instance.IsMiniGameOpen) return;

            Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction*interactionDistance,Color.red);

            if (Physics.Raycast(ray, out var hit,interactionDistance,interactableLayer))
            {
                // Only the hit collider's own GameObject is searched for the interface.
                var interactable = hit.collider.GetComponent<IInteractable>();

                if (interactable != null)
                {
                    // Enter and exit fire only when the hovered object changes, not on every frame
                    // it stays under the cursor.
                    if (_currentInteractable != interactable)
                    {
                        _currentInteractable?.OnHoverExit();
                        _currentInteractable = interactable;
                        _currentInteractable.OnHoverEnter();
                    }

                    if (Input.GetMouseButtonDown(0))
                    {
                        _currentInteractable.Interact();
                    }
                    
                    CheckPromt();

                    return;
                }
            }
            
            // Reached on a miss, or when the hit collider has no IInteractable, so the previous
            // hover gets its exit.
            CheckPromt();
            ClearHover();
        }

        void CheckPromt()
        {
            Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
            
            // This ray has no distance or layer limit, so prompts can appear for objects beyond
            // interaction range.
            if (Physics.Raycast(ray, out var hit))
            {
                if(hit.collider.TryGetComponent(out IPromtable promtable))
                    UI_Promt.Instance.ShowPromt(promtable);
                else
                    UI_Promt.Instance.HidePromt();
            }
            else
                UI_Promt.Instance.HidePromt();
        }

        void ClearHover()
        {
            if (_currentInteractable != null)
            {
                _currentInteractable.OnHoverExit();
                _currentInteractable = null;
            }
        }
    }
}

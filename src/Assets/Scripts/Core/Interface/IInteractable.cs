/*
 * Click and hover enter/exit callbacks used by the mouse-ray interaction handler.
 */
namespace RabbitGame.Interfaces
{
    public interface IInteractable
    {
        void Interact();
        void OnHoverEnter();
        void OnHoverExit();
    }
}

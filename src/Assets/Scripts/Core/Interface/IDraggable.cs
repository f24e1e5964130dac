/*
 * Pick-up and drop callbacks for objects the player can drag.
 */
namespace RabbitGame.Interfaces
{
    public interface IDraggable
    {
        public void OnPickUp();
        public void OnDrop();
    }
}

/*
 * Lets a target check, and then take, an object dropped on it.
 */
namespace RabbitGame.Interfaces
{
    public interface IDropTarget
    {
        public bool CanAccept(IDraggable draggable);
        public void Accept(IDraggable draggable);
    }
}

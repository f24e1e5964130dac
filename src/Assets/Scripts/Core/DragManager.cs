/*
 * Tracks one shared dragged GameObject. Setting a new one replaces the old one, and removal clears
 * it only when the caller passes the object currently held, so releasing an old drag cannot clear
 * a newer one.
 */
using UnityEngine;

namespace RabbitGame.Core
{
    public static class DragManager
    {
        public static GameObject CurrentDraggable => currentDraggableGO;
        
        private static GameObject currentDraggableGO;
        
        public static void SetCurrentDraggable(GameObject draggableGO) => currentDraggableGO = draggableGO;
        
        public static void RemoveCurrentDraggable(GameObject currentDraggable)
        {
            if (currentDraggable == currentDraggableGO)
            {
                currentDraggableGO = null;
            }
        }
    }
}

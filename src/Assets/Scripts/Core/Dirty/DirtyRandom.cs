/*
 * A dirt spot that adds its dirtyValue to the shared dirt level when initialized and removes the
 * same amount when cleaned.
 */
using RabbitGame.Interfaces;
using UnityEngine;

namespace RabbitGame.Core.Dirty
{
    public class DirtyRandom : MonoBehaviour, IDropTarget
    {
        [SerializeField] private float dirtyValue = 1f;

        public void Initialize()
        {
            DirtyManager.DirtyLevel += dirtyValue;
            Debug.Log("Заспавнена грязь");
        }

        public void CleanDirty()
        {
            DirtyManager.DirtyLevel -= dirtyValue;
            Destroy(gameObject);
        }

        /// <summary>
        /// Only a dropped Mop is accepted; Accept then cleans the spot and destroys its GameObject.
        /// </summary>
        public bool CanAccept(IDraggable draggable)
        {
            return draggable is Mop;
        }

        public void Accept(IDraggable draggable)
        {
            Debug.Log("Лужа вытерта!");
            CleanDirty();
        }
    }
}

/*
 * Re-raises the event system's begin-drag and end-drag callbacks as C# events that other
 * components can subscribe to.
 */
using System;
using RabbitGame.Interfaces;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RabbitGame.Core
{
    public class DraggableComponent : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public event Action OnBeginDragEvent;
        public event Action OnEndDragEvent;
        
        public void OnBeginDrag(PointerEventData eventData)
        {
            OnBeginDragEvent?.Invoke();
        }

        /// <summary>
        /// Left empty, but the event system only sends begin and end drag events to objects that
        /// implement IDragHandler.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            OnEndDragEvent?.Invoke();
        }
    }
}

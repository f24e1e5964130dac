/*
 * Raises OnDropEvent, without the pointer data, whenever the event system reports a drop here.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RabbitGame.Core
{
    public class DropComponent : MonoBehaviour,IDropHandler
    {
        public event Action OnDropEvent;
        
        public void OnDrop(PointerEventData eventData)
        {
            OnDropEvent?.Invoke();
        }
    }
}

/*
 * A draggable toy box whose pick-up and drop callbacks each write a single log line.
 */
using RabbitGame.Interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace RabbitGame.Core
{
    public class ToyBox : MonoBehaviour, IDraggable
    {
        [SerializeField] private List<Sprite> toysSprite = new List<Sprite>();

        public void OnPickUp()
        {
            Debug.Log("Взял игрушку из коробки");
        }

        public void OnDrop()
        {
            Debug.Log("Бросил игрушку");
        }
    }
}

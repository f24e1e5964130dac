/*
 * Drop target for the stove that accepts only a Pot and reparents it under the pot's cook anchor.
 */
using RabbitGame.Interfaces;
using UnityEngine;

namespace RabbitGame.Environment
{
	public class CookPlace : MonoBehaviour, IDropTarget
	{
		public bool CanAccept(IDraggable draggable)
		{
			return draggable is Pot;
		}

		public void Accept(IDraggable draggable)
		{
            Debug.Log("Поставили на плиту");
			if (draggable is Pot pot)
			{
				pot.UpdatePosition(Pot.PotPosition.Cook);
				Debug.Log("Поставили на плиту");
			}
		}
	}
}

/*
 * Empty MonoBehaviour in the Mechanic namespace, with no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RabbitGame.Mechanic
{
	public class DraggableItem : MonoBehaviour
	{
	}
}

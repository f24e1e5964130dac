/*
 * Empty MonoBehaviour in the Rabbits namespace, declaring no members.
 */
using UnityEngine;

namespace RabbitGame.Rabbits
{
	public class BaseRabbit : MonoBehaviour
	{

	}
}

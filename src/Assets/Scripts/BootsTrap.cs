/*
 * Empty MonoBehaviour component that declares no fields, methods or Unity callbacks.
 */
using UnityEngine;

namespace RabbitGame
{
	public class BootsTrap : MonoBehaviour
	{
    }
}

/*
 * Singleton that picks the next TaskPoint for a rabbit. A ringing telephone wins, then a neighbour
 * visit at the door; otherwise it returns a random TaskPoint whose IsAvailable returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class RabbitTaskManager : MonoBehaviour
{
	[SerializeField] private List<TaskPoint> _tasks;
	[SerializeField] private TelephoneItem telephoneTask;
	[SerializeField] private DoorTask doorTask;

	public static RabbitTaskManager Instance { get; private set; }

	public bool IsTelephoneRing;

	private void Awake() => Instance = this;

	public TaskPoint GetRandomTask()
	{
		if (IsTelephoneRing)
		{
			Debug.Log("Выдали зайцу ответ на телефон");
			return telephoneTask;
		}
		else if (doorTask.IsNeighbourVisit)
		{
			Debug.Log("Выдали зайцу встречать соседей");
			return doorTask;
		}

		List<TaskPoint> availableList = _tasks.FindAll(t => t.IsAvailable());
		// Returns null when every listed point is occupied or the list is empty.
		if (availableList.Count == 0) return null;

		return availableList[UnityEngine.Random.Range(0, availableList.Count)];
	}
}

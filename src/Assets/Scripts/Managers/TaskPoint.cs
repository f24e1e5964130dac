using UnityEngine;

/// <summary>
/// A spot one rabbit can occupy. Overrides should call base to keep currentRabbit in step.
/// </summary>
public class TaskPoint : MonoBehaviour
{
	public Transform StandPoint; // Where rabbit stands
	protected RabbitBrain currentRabbit;

	public virtual bool IsAvailable()
	{
		// Point is available if no rabbit occupies it
		return currentRabbit == null;
	}

	public virtual void StartTask(RabbitBrain rabbit)
	{
		// rabbit is the object that is running brain script
		currentRabbit = rabbit;
		rabbit.State = RabbitBrain.RabbitState.DoingTask;
		rabbit.SetRabbitTaskPoint(StandPoint);
	}

	public virtual void StopTask(RabbitBrain rabbit)
	{
		// Default cleanup: release the point
		currentRabbit = null;
		// A carried rabbit keeps its Carried state; only others return to Idle.
		if (rabbit.State != RabbitBrain.RabbitState.Carried)
		{
			rabbit.State = RabbitBrain.RabbitState.Idle;
		}
	}
}

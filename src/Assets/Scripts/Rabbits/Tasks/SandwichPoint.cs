/*
 * Task point that is also a drop target for rabbits. Dropping a RabbitBrain here assigns this task
 * and starts it, which runs MakeSandwich one second in and then every three seconds until StopTask
 * cancels it.
 */
using RabbitGame.Core;
using RabbitGame.Interfaces;
using UnityEngine;

namespace RabbitGame.Rabbits.Tasks
{
	public class SandwichPoint : TaskPoint, IDropTarget
    {
        public override void StartTask(RabbitBrain rabbit)
        {
            base.StartTask(rabbit);
            InvokeRepeating(nameof(MakeSandwich), 1f, 3f);
        }

        void MakeSandwich()
        {
            if (currentRabbit == null) return;
            Debug.Log("Заяц делает бутерброд");
        }

        public override void StopTask(RabbitBrain rabbit)
        {
            // CancelInvoke with no arguments stops every Invoke on this component before
            // base.StopTask releases the point.
            CancelInvoke();
            base.StopTask(rabbit);
        }

        public bool CanAccept(IDraggable draggable)
        {
            return draggable is RabbitBrain;
        }

        public void Accept(IDraggable draggable)
        {
            Debug.Log("Получили зайчика на готовку бутеров");
            if (draggable is RabbitBrain rabbit)
            {
                rabbit.SetRabbitTaskPoint(StandPoint);
                rabbit.currentTask = this;
                StartTask(rabbit);
            }
		}
	}
}

/*
 * Drop target that fills a Pot over time and then overflows. Accepting a pot reparents it to its
 * crane anchor and starts a coroutine. The coroutine counts time only while the pot's potPos stays
 * Crane, so moving the pot elsewhere ends the count with no effect. After fillDuration the pot is
 * marked filled, and if it stays another maxDuration the particle system plays.
 */
using RabbitGame.Interfaces;
using System.Collections;
using UnityEngine;

namespace RabbitGame.Environment
{
	public class Crane : MonoBehaviour, IDropTarget
	{
		[SerializeField] private float fillDuration = 30f;
		[SerializeField] private float maxDuration = 10f;
		[SerializeField] private ParticleSystem potopSystem;

		private IDraggable currentDraggable;


		public bool CanAccept(IDraggable draggable)
		{
			return draggable is Pot;
		}

	    public void Accept(IDraggable draggable)
	    {
	        Debug.Log("Поставили набираться что-то!");
	        // Set before the coroutine starts, because StartFillContainer reads this field instead
	        // of taking a parameter.
	        currentDraggable = draggable;

	        if (draggable is Pot pot)
	        {
	            pot.UpdatePosition(Pot.PotPosition.Crane);
	            Debug.Log("Поставили в мойку");
	            StartCoroutine(StartFillContainer());
	        }
	    }

	    private IEnumerator StartFillContainer()
	    {
	        if (currentDraggable is Pot pot)
	        {
	            // An already filled pot gets no timer, so it can never trigger the overflow.
	            if (!pot.isFilled)
	            {
	                // Начало наполнения
	                float timer = 0f;
	                while (pot.potPos == Pot.PotPosition.Crane && timer <= fillDuration)
	                {
	                    timer += Time.deltaTime;
	                    yield return null;
	                }

	                // True only when the loop ran out of time, not when the pot was moved away
	                // early.
	                if (timer >= fillDuration)
	                {
	                    pot.isFilled = true;

	                    timer = 0f;
	                    while (pot.potPos == Pot.PotPosition.Crane && timer <= maxDuration)
	                    {
	                        timer += Time.deltaTime;
	                        yield return null;
	                    }

	                    if (timer >= maxDuration)
	                    {
	                        StartPotop();
	                    }
	                }
	            }
	        }
	    }

		private void StartPotop() => potopSystem.Play();
	    private void StopPotop() => potopSystem.Stop();
	}
}

/*
 * Plate of the sandwich mini-game. Its DropComponent's drop event adds the dragged
 * SandwichIngredient to a Sandwich struct held in a field, and the three Image slots mirror that
 * struct. OnSandwichComplete fires once all three places are filled. CookSandwich turns the
 * finished sandwich into resources in ResourceStorage.
 */
using RabbitGame.Core;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RabbitGame.MiniGames.Sandwich
{
	[RequireComponent(typeof(DropComponent))]
	public class PlateZone : MonoBehaviour
	{
		private DropComponent dropComponent;
		[SerializeField] private Image firstIng, secondIng, thirdIng;

		private Sandwich currentSandwich;

		public event Action OnSandwichComplete;

		private void Awake()
		{
			dropComponent = GetComponent<DropComponent>();
			// Awake runs before OnEnable, so dropComponent is set before the handler subscribes.
			// This first call hides all three images because the struct starts empty.
			UpdateSandwich();
		}

		private void OnEnable()
		{
			dropComponent.OnDropEvent += OnDrop;
		}

		private void OnDisable()
		{
			dropComponent.OnDropEvent -= OnDrop;
		}

		private void OnDrop()
		{
            // The ingredient comes from DragManager's current draggable, so this handler relies on
            // the registration made when the drag began still being present.
            if (DragManager.CurrentDraggable != null && DragManager.CurrentDraggable.TryGetComponent(out SandwichIngredient ingredient))
			{
				if(currentSandwich.AddIngredient(ingredient))
                {
                    UpdateSandwich();
                }

				// This is checked on every drop, so a drop onto a full plate raises the event
				// again.
				if(currentSandwich.IsSandwichComplete())
				{
					OnSandwichComplete?.Invoke();
				}
			}
        }

        public void ResetSandwich()
        {
            currentSandwich.ResetSandwich();
            UpdateSandwich();
		}

        private void UpdateSandwich()
        {
            if (currentSandwich.first != null)
            {
                firstIng.gameObject.SetActive(true);
                firstIng.sprite = currentSandwich.first.Icon;
            }
            else firstIng.gameObject.SetActive(false);


            if (currentSandwich.second != null)
            {
                secondIng.gameObject.SetActive(true);
                secondIng.sprite = currentSandwich.second.Icon;
            }
            else secondIng.gameObject.SetActive(false);

            if (currentSandwich.third != null)
            {
                thirdIng.gameObject.SetActive(true);
                thirdIng.sprite = currentSandwich.third.Icon;
            }
            else
                thirdIng.gameObject.SetActive(false);
        }

        public void CookSandwich()
        {
            // Reads all three places, so it requires a complete sandwich.
            var types = new[] { currentSandwich.first.IngredientType, currentSandwich.second.IngredientType, currentSandwich.third.IngredientType };
            // All counts are checked before anything is spent, and repeats are counted; for
            // example, Bread, Butter, Butter needs 1 Bread and 2 Butter in storage. The spends
            // then take one unit each and stop at the first that returns false.
            if (types.All(type => ResourceStorage.Instance.HasResource(type, types.Count(t => t == type))) &&
                ResourceStorage.Instance.SpendResource(currentSandwich.first.IngredientType, 1) &&
                ResourceStorage.Instance.SpendResource(currentSandwich.second.IngredientType, 1) &&
                ResourceStorage.Instance.SpendResource(currentSandwich.third.IngredientType, 1))
            {
                if(currentSandwich.GetNormalSandwichType() != ResourceStorage.ResourceType.None)
                {
                    ResourceStorage.Instance.AddResource(currentSandwich.GetNormalSandwichType(), 1);
                    return;
                }
                ResourceStorage.Instance.AddResource(ResourceStorage.ResourceType.SandwichBad, 1);
                Debug.Log("Вы приготовили плохой сендвич");

            }
        }
    }
}

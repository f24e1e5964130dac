/*
 * Sandwich mini-game. Opening it reloads the board and activates it, and completing the plate
 * shows the Done button. CookSandwich spends resources through the plate and reloads. Closing
 * deactivates the game, raises OnExitGame and tells UIManager. Each reload lays out only
 * ingredients that have stock, on randomly chosen points.
 */
using RabbitGame.Core;
using RabbitGame.MiniGames.Sandwich;
using RabbitGame.UI;
using System.Collections.Generic;
using UnityEngine;

namespace RabbitGame.MiniGames
{
	public class SandwichMiniGame : BaseMiniGame
	{
		[SerializeField] private GameObject GamePrefab;

		[SerializeField] private List<RectTransform> points;
		[SerializeField] private List<SandwichIngredient> ingredients;
		[SerializeField] private PlateZone plate;

        [SerializeField] private GameObject DoneButton;

        private void OnEnable()
        {
            plate.OnSandwichComplete += AddDoneButton;
        }

        private void OnDisable()
        {
            plate.OnSandwichComplete -= AddDoneButton;

        }

        private void AddDoneButton()
        {
            DoneButton.SetActive(true);
        }

        public void CookSandwich()
        {
            plate.CookSandwich();
            // Reloading right after cooking hides ingredients whose stock just ran out and clears
            // the plate.
            ReloadMiniGame();
        }

		public override void OpenMiniGame()
		{
			Initialization();
		}

		public void CloseMiniGame()
		{
			gameObject.SetActive(false);
			ExitGame();
            UIManager.Instance.CloseMiniGame();
        }

		private void Initialization()
		{
            // The reload runs before activation; the OnEnable subscription to the plate follows
            // when the object turns active.
            ReloadMiniGame();
            gameObject.SetActive(true);
		}

        private void ReloadMiniGame()
        {
            DoneButton.SetActive(false);
            plate.ResetSandwich();

            List<SandwichIngredient> ingredientsWithResources = new List<SandwichIngredient>();

            foreach (var ingredient in ingredients)
            {
                if (ResourceStorage.Instance.HasResource(ingredient.IngredientType, 1))
                {
                    ingredient.gameObject.SetActive(true);
                    ingredientsWithResources.Add(ingredient);
                }
                else
                {
                    ingredient.gameObject.SetActive(false);
                }
            }

            // Each shown ingredient needs its own point. If there are too few, this returns before
            // placement and the shown ingredients stay where they were.
            if (ingredientsWithResources.Count > points.Count)
            {
                Debug.LogError("Точек меньше, чем ингредиентов!");
                return;
            }

            // 🔥 Перемешиваем точки
            List<RectTransform> shuffledPoints = new List<RectTransform>(points);
            // Shuffling a copy keeps the serialized points list in order; for example, 3 stocked
            // ingredients and 6 points use the first 3 shuffled points.
            shuffledPoints.Shuffle();

            // 🔁 Размещаем ингредиенты на случайных точках
            for (int i = 0; i < ingredientsWithResources.Count; i++)
            {
                SandwichIngredient ingredient = ingredientsWithResources[i];
                RectTransform point = shuffledPoints[i];

                ingredient.transform.SetParent(point);
                ingredient.transform.localPosition = Vector3.zero;
                ingredient.transform.localRotation = Quaternion.identity;
                ingredient.transform.localScale = Vector3.one;
            }
        }
    }
}

/*
 * Three-place sandwich value type, built up by AddIngredient and judged by GetNormalSandwichType.
 * Places fill in order, and the first takes only Bread. The fields hold references to the scene
 * ingredient objects.
 */
namespace RabbitGame.MiniGames.Sandwich
{
    using RabbitGame.Core;
    using UnityEngine;

    /// <summary>
    /// As a struct, changes persist only when methods are called on the stored variable itself;
    /// calling AddIngredient on a copy leaves the original untouched.
    /// </summary>
    public struct Sandwich
    {
        public SandwichIngredient first;
        public SandwichIngredient second;
        public SandwichIngredient third;

        /// <summary>
        /// Returns true when a place was filled. Returns false when Bread is required but missing
        /// or all three places are taken. The second and third places accept any type, and the same
        /// ingredient object can fill more than one place.
        /// </summary>
        public bool AddIngredient(SandwichIngredient ingredient)
        {
            if (first == null)
            {       
                if (ingredient.IngredientType == ResourceStorage.ResourceType.Bread)
                {
                    first = ingredient;
                    Debug.Log("Добавили Хлеб");

                    return true;
                }
                Debug.Log("Нужно положить хлеб");


            }
            else if (second == null)
            {
                   
                second = ingredient;
                Debug.Log("Добавили ингредиент");

                return true;

            }
            else if (third == null)
            {
                third = ingredient;
                Debug.Log("Добавили ингредиент");

                return true;

            }
            else
            {
                Debug.Log("Место на бутерброде закончилось");
            }
            return false;
        }

        public void ResetSandwich()
        {
            first = null;
            second = null;
            third = null;
        }

		public bool IsSandwichComplete()
		{
            if(third != null && second != null && first != null)
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// Requires all three places to be set, and the recipes depend on order. Bread, Sausage,
        /// Cheese gives SandwichSausageNormal; Bread, Butter, Roe gives SandwichRoeNormal; Bread,
        /// Butter, Shprot gives SandwichShprotNormal. Anything else, such as Bread, Cheese,
        /// Sausage, gives None.
        /// </summary>
        public ResourceStorage.ResourceType GetNormalSandwichType()
        {
            if(first.IngredientType == ResourceStorage.ResourceType.Bread)
            {
                if(second.IngredientType == ResourceStorage.ResourceType.Sausage && third.IngredientType == ResourceStorage.ResourceType.Cheese)
                {
                    return ResourceStorage.ResourceType.SandwichSausageNormal;
                }
                if (second.IngredientType == ResourceStorage.ResourceType.Butter && third.IngredientType == ResourceStorage.ResourceType.Roe)
                {
                    return ResourceStorage.ResourceType.SandwichRoeNormal;

                }
                if (second.IngredientType == ResourceStorage.ResourceType.Butter && third.IngredientType == ResourceStorage.ResourceType.Shprot)
                {
                    return ResourceStorage.ResourceType.SandwichShprotNormal;

                }
            }

            return ResourceStorage.ResourceType.None;
        }

    }
}

/*
 * Interactable shelf that opens its sandwich mini-game through the UIManager singleton when
 * interacted with; hovering does nothing.
 */
using RabbitGame.Interfaces;
using RabbitGame.MiniGames;
using RabbitGame.UI;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RabbitGame.Environment
{
	public class SandwichShelf : MonoBehaviour, IInteractable
	{
		[SerializeField] private BaseMiniGame sandwichGame;
		[SerializeField] private PromtComponent promt;
	    private string promtStr = "Стол для приготовления бутербродов.\r\nБутерброды состоят из 3-ех ингредиентов (первый это хлеб).\r\nЛКМ - собрать бутерброды.\r\nПрогресс: ";

	    public void Interact()
		{
			// UIManager also marks a mini-game as open, which stops world dragging until it is
			// closed.
			UIManager.Instance.OpenMiniGame(sandwichGame);
		}

	    public void OnHoverEnter()
	    {
	    }

	    public void OnHoverExit()
	    {
	    }
	}
}

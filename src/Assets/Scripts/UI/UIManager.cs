/*
 * Singleton that tracks whether a mini-game is open, and a later duplicate destroys its own
 * GameObject. The flag is set after OpenMiniGame and cleared only by CloseMiniGame, and
 * WorldDragManager reads it.
 */
using RabbitGame.MiniGames;
using RabbitGame.UI;
using UnityEngine;

namespace RabbitGame.UI
{
	public class UIManager : MonoBehaviour
	{
		public static UIManager Instance;
		private bool isMiniGameOpen;
		public bool IsMiniGameOpen => isMiniGameOpen;

        private void Awake()
		{
			if (Instance != null)
			{
				Destroy(gameObject);
				return;
			}
			Instance = this;
		}

		public void OpenMiniGame(BaseMiniGame miniGame)
		{
			miniGame.OpenMiniGame();
            isMiniGameOpen = true;
        }

		public void CloseMiniGame()
		{
            isMiniGameOpen = false;
        }
    }
}

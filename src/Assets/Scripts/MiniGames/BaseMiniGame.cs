/*
 * Base for mini-games: subclasses implement OpenMiniGame and call ExitGame to raise OnExitGame.
 */
using System;
using UnityEngine;

namespace RabbitGame.MiniGames
{
    public abstract class BaseMiniGame : MonoBehaviour
    {
        public event Action OnExitGame;
        protected void ExitGame()
        {
            OnExitGame?.Invoke();
        }

        public abstract void OpenMiniGame();
    }
}

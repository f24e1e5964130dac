/*
 * Opens the assigned task panel when the player interacts with the board; hovering does nothing.
 */
using RabbitGame.Core.Interact;
using RabbitGame.Interfaces;
using UnityEngine;

public class BoardTask : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject TaskPanel;
    

    public void Interact()
    {
        TaskPanel.SetActive(true);
    }

    public void OnHoverEnter()
    {
        
    }

    public void OnHoverExit()
    {
       
    }
}

/*
 * Lets the player answer the door by clicking it. This only has an effect while DoorTask reports a
 * neighbour visit, and it resolves the visit as a gift.
 */
using RabbitGame.Core.Interact;
using RabbitGame.Interfaces;
using UnityEngine;

public class DoorInteract : MonoBehaviour, IInteractable
{
    [SerializeField] private DoorTask _doorTask;

    public void Interact()
    {
        if(_doorTask.IsNeighbourVisit)
            _doorTask.GoodNeighbour();
    }

    public void OnHoverEnter()
    {
    
    }

    public void OnHoverExit()
    {
    
    }
}

/*
 * Lets the player drag a table decoration with the mouse at its original camera depth. On release,
 * it snaps to the origin of its current parent, which TableItem.Accept changes to a table point
 * once the decoration is placed.
 */
using RabbitGame.Interfaces;
using UnityEngine;

public class TableDecor : MonoBehaviour, IDraggable
{
    private bool _isPicked;
    private float zOffset;
    
    public void OnPickUp()
    {
        // Once placed, a decoration can no longer be picked up.
        if(IsPlacedOnTable)
            return;
        Debug.Log("Взял украшение стола");

        _isPicked = true;

        zOffset = Camera.main.WorldToScreenPoint(transform.position).z;
    }

    private void Update()
    {
        if (_isPicked)
        {
            Vector3 mouseScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, zOffset);
            transform.position = Camera.main.ScreenToWorldPoint(mouseScreenPos);
        }
    }

    public void OnDrop()
    {
        Debug.Log("Положили");
        _isPicked = false;
        ReturnPosition();
    }

    private void ReturnPosition()
    {
        // Local zero lands on the table point after reparenting, and otherwise on the decoration's
        // own parent origin.
        transform.localPosition = Vector3.zero;
    }

    public bool IsPlacedOnTable;
}

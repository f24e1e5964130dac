/*
 * Lets the player decorate the tree by dropping a ToyBox on it. Each drop raycasts from the mouse,
 * spawns a randomly chosen toy sprite at the hit point and updates the prompt's progress text.
 * LevelManager reads ToyAmount and counts the tree as done at 70 toys.
 */
using System.Collections.Generic;
using RabbitGame.Core;
using RabbitGame.Interfaces;
using UnityEngine;

public class ChristmassTree : MonoBehaviour, IDropTarget
{
    [SerializeField] private List<Sprite> toysSprite = new List<Sprite>();
    [SerializeField] private Material toyMat;

    [SerializeField] private PromtComponent promt;
    /// <summary>
    /// Read by LevelManager.EndGame; 70 or more counts as one passed goal.
    /// </summary>
    public int ToyAmount = 0;

    public bool CanAccept(IDraggable draggable)
    {
        return draggable is ToyBox;
    }

    public void Accept(IDraggable draggable)
    {
        // The toy goes where the cursor ray hits. If the ray hits nothing, the drop adds no toy.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            var spawnPoint = hit.point;
            AddToy(spawnPoint);
        }
        
    }

    private void AddToy(Vector3 point)
    {
        var randIndex = Random.Range(0, toysSprite.Count);
        var go = new GameObject("Christmass Toy");
        // The toy is parented with worldPositionStays false, and its world position is set a few
        // lines below.
        go.transform.SetParent(transform, false);
        var render = go.AddComponent<SpriteRenderer>();
        render.sprite = toysSprite[randIndex];
        render.material = toyMat;
        point = new Vector3(point.x, point.y, point.z - 0.01f); // Немножко наперед
        go.transform.position = point;
        ToyAmount += 1;
        // AddStringToPromt replaces the previous suffix, so the prompt always shows only the
        // latest count.
        promt.AddStringToPromt($"Прогресс: {ToyAmount}/70");
    }
}

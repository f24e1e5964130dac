/*
 * Places dropped table decorations onto successive points and reports progress out of 7.
 * LevelManager counts the table as done once currentIndex reaches 7.
 */
using System.Collections.Generic;
using RabbitGame.Interfaces;
using UnityEngine;

public class TableItem : MonoBehaviour, IDropTarget
{
    [SerializeField] private List<Transform> points;
    public int currentIndex = 0;
    [SerializeField] private PromtComponent promt;
    
    public bool CanAccept(IDraggable draggable)
    {
        return draggable is TableDecor;
    }

    public void Accept(IDraggable draggable)
    {
        var decor = draggable as TableDecor;
        // A decoration dropped again after placement is ignored, so it doesn't use up another
        // point.
        if(decor.IsPlacedOnTable)
            return;
        decor.transform.parent = points[currentIndex].transform;
        decor.IsPlacedOnTable = true;
        currentIndex++;
        // The prompt keeps only the latest progress suffix.
        promt.AddStringToPromt($"Прогресс: {currentIndex}/7");
    }
}

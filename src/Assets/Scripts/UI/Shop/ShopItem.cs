/*
 * Inspector-serializable shop entry: display name, resource type, sprite and price.
 */
using RabbitGame.Core;
using UnityEngine;

[System.Serializable]
public struct ShopItem
{
    public string Name;
    public ResourceStorage.ResourceType ResourceType;
    public Sprite Sprite;
    public int price;
}

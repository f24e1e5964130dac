/*
 * Inspector-serializable pairing of a resource type with its display name and icon.
 */
using RabbitGame.Core;
using UnityEngine;

[System.Serializable]
public struct ResourceSlot
{
    public ResourceStorage.ResourceType resType;
    public string resName;
    public Sprite resIcon;
}

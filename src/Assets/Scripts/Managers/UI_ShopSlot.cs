/*
 * Shop row that lets the player choose a quantity of one ShopItem. Initialize resets the count to
 * zero, shows the icon and price and wires the plus and minus buttons. Each change raises
 * OnCountChanged with the item and the new total count.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_ShopSlot : MonoBehaviour
{
    [SerializeField] private Button plusButton;
    [SerializeField] private Button minusButton;
    [SerializeField] private TMP_Text countText;
    [SerializeField] private TMP_Text priceText;
    [SerializeField] private Image icon;

    private ShopItem _item;
    private int _count;

    public event Action<ShopItem, int> OnCountChanged;

    public void Initialize(ShopItem item)
    {
        _item = item;
        _count = 0;

        icon.sprite = item.Sprite;
        priceText.text = item.price.ToString();
        UpdateText();

        plusButton.onClick.AddListener(OnPlus);
        minusButton.onClick.AddListener(OnMinus);
    }

    private void OnPlus()
    {
        _count++;
        UpdateText();
        OnCountChanged?.Invoke(_item, _count);
    }

    private void OnMinus()
    {
        // The count never drops below zero, and a click at zero raises no event; for example,
        // plus, plus, minus reports 1, 2, 1.
        if (_count <= 0) return;
        _count--;
        UpdateText();
        OnCountChanged?.Invoke(_item, _count);
    }

    private void UpdateText()
    {
        countText.text = _count.ToString();
    }
}

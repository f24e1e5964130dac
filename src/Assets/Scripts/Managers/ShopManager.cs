/*
 * Runs the shop and the order that the door task delivers. OpenShop rebuilds one UI slot per
 * available item and listens for count changes, which keep _cart and the shown total in step.
 * ConfirmBuy charges the cart total and tells DoorTask to start the rabbit's trip home. When the
 * trip finishes, AddCurrentBuy moves the cart into storage and empties it.
 */
using System.Collections.Generic;
using RabbitGame.Core;
using TMPro;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance;
    [SerializeField] private List<ShopItem> availableItems; // Все возможные товары
    /// <summary>
    /// Maps resource type to quantity. A type is present only while its count is above zero, and it
    /// stays filled between confirmation and delivery.
    /// </summary>
    public Dictionary<ResourceStorage.ResourceType,int> _cart = new Dictionary<ResourceStorage.ResourceType,int>(); // Что мы купили

    [SerializeField] private GameObject ShopPanel;
    [SerializeField] private Transform panelParent;
    [SerializeField] private GameObject itemPrefab;
    [SerializeField] private TMP_Text totalPriceText;
    [SerializeField] private DoorTask doorTask;

    private void Awake()
    {
        _cart.Clear();
        Instance = this;
    }

    public void OpenShop()
    {
        ShopPanel.SetActive(true);
        // Old slots are destroyed first so that reopening does not duplicate the list.
        foreach (Transform item in panelParent)
            Destroy(item.gameObject);
        
        foreach (var item in availableItems)
        {
            var go = Instantiate(itemPrefab, panelParent);
            var slot = go.GetComponent<UI_ShopSlot>();
            slot.Initialize(item);
            slot.OnCountChanged += OnSlotCountChanged;
        }
        
        UpdateTotalPrice();
    }
    
    private void CloseShop()
    {
        ShopPanel.SetActive(false);
    }
    
    private void OnSlotCountChanged(ShopItem item, int count)
    {
        if (count <= 0)
        {
            _cart.Remove(item.ResourceType);
        }
        else
        {
            // A slot reports its absolute count, so the value is overwritten rather than added to.
            _cart[item.ResourceType] = count; // Перезаписываем разрешенное значение
        }
        UpdateTotalPrice();
    }

    private void UpdateTotalPrice()
    {
        int total = 0;
        foreach (var pair in _cart)
        {
            // Find returns the first item with this type. Example: 2 items at price 15 and 1 at
            // price 40 make 70.
            var shopItem = availableItems.Find(i => i.ResourceType == pair.Key);
            total += shopItem.price * pair.Value;
        }
        totalPriceText.text = total.ToString();
    }

    private int CalculateTotal()
    {
        int total = 0;
        foreach (var pair in _cart)
        {
            var shopItem = availableItems.Find(i => i.ResourceType == pair.Key);
            total += shopItem.price * pair.Value;
        }

        return total;
    }

    public void AddRandomBuy()
    {
        var randIndex = Random.Range(0, availableItems.Count);
        // The item is added only when money is strictly greater than its price. ConfirmBuy still
        // runs either way, and with an empty cart it charges 0 and sends the rabbit home.
        if (ResourceStorage.Instance.Money > availableItems[randIndex].price)
            _cart[availableItems[randIndex].ResourceType] = 1;

        ConfirmBuy();
    }

    public void ConfirmBuy()
    {
        int total = CalculateTotal();
        // When money is short, the cart and open panel are left as they are and no trip starts.
        if (ResourceStorage.Instance.Money < total)
        {
            Debug.Log("Недостаточно денег!");
            return;
        }

        ResourceStorage.Instance.SpendMoney(total);
        
        doorTask.ConfirmOrder(); // Заяц идет домой.
        CloseShop();
    }

    public void AddCurrentBuy()
    {
        foreach (var slot in _cart)
        {
            ResourceStorage.Instance.AddResource(slot.Key, slot.Value);
            Debug.Log($"Добавлен ресурс: {slot.Key} в кол-ве {slot.Value}");
        }
        _cart.Clear();
    }
}

/*
 * Singleton store of an item count per resource type and a money balance, with the money shown in
 * a text label. Awake seeds every declared enum value with a count, so lookups for those types
 * find a key. Spending first checks the count or balance and returns false, changing nothing, when
 * it is short. Adding resources and spending money post messages to the UI message system, while
 * adding money only refreshes the label.
 */
using System.Collections.Generic;
using RabbitGame.UI;
using TMPro;
using UnityEngine;

namespace RabbitGame.Core
{
    public class ResourceStorage : MonoBehaviour
    {
        public static ResourceStorage Instance { get; private set; }

        private Dictionary<ResourceType, int> _inventory = new Dictionary<ResourceType, int>();
        private int _money = 100;
        
        [SerializeField] private TMP_Text moneyText;

        public int Money => _money;

        public enum ResourceType
        {
            None,
            Bread,
            Sausage,
            Roe,
            Butter,
            Cheese,
            Shprot,
            SandwichNormal,
            SandwichSausageNormal,
            SandwichRoeNormal,
            SandwichShprotNormal,
            SandwichBad,
            
            CarrotClean,
        }

        private void Awake()
        {
            // A duplicate removes only this component, not its GameObject, and the first instance
            // stays registered.
            if (Instance != null && Instance != this)
            {
                Destroy(this);
                return;
            }

            Instance = this;

            foreach (ResourceType type in System.Enum.GetValues(typeof(ResourceType)))
            {
                // Изначально добавляем на все ячейки  по 2 ресурса
                _inventory.Add(type, 2);
            }
        }

        private void Start()
        {
            UpdateMoneyUI();
        }

        /// <summary>
        /// Spends only when HasResource passes, so on a shortfall a message is logged and the count
        /// is left as it was.
        /// </summary>
        public bool SpendResource(ResourceType type, int amount)
        {
            if (HasResource(type, amount))
            {
                _inventory[type] -= amount;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Amount defaults to 1; for declared enum values the missing-key branch is not reached,
        /// because Awake seeds them all.
        /// </summary>
        public bool HasResource(ResourceType type, int amount = 1)
        {
            if (_inventory.ContainsKey(type))
            {
                if (_inventory[type] >= amount)
                {
                    return true;
                }
                else
                {
                    Debug.Log($"Не хватает ресурса: {type}");
                    return false;
                }
            }
            else
            {
                Debug.Log("Нет такого ресурса");
                return false;
            }
        }

        public void AddResource(ResourceType type, int amount = 1)
        {
            // The += on the indexer needs the key to exist, which Awake's seeding provides for
            // declared types.
            _inventory[type] += amount;
            
            // None and SandwichNormal have no case here, so they show as "???" in the message.
            string resourceName = type switch
            {
                ResourceType.Butter => "Масло",
                ResourceType.Sausage => "Колбаса",
                ResourceType.Bread => "Хлеб",
                ResourceType.Roe=> "Икра",
                ResourceType.SandwichBad=> "Плохой бутерброд",
                ResourceType.SandwichSausageNormal=> "Бутерброд с колбасой",
                ResourceType.SandwichRoeNormal => "Бутерброд с красной икрой",
                ResourceType.CarrotClean => "Морковка чистая",
                ResourceType.Cheese => "Сыр",
                ResourceType.SandwichShprotNormal => "Бутерброд со шпротами",
                ResourceType.Shprot => "Шпроты",

                _ => "???"
            };

            UI_MessageSystem.Instance.AddMessage($"Вы получили: {resourceName} (x{amount})");
        }
        
        /// <summary>
        /// A failed spend posts no message and leaves the label unchanged.
        /// </summary>
        public bool SpendMoney(int amount)
        {
            if (_money >= amount)
            {
                _money -= amount;
                UpdateMoneyUI();
                UI_MessageSystem.Instance.AddMessage($"Потрачено: {amount} денег");
                return true;
            }

            return false;
        }

        public int GetCountResource(ResourceType type)
        {
            // The indexer throws KeyNotFoundException for a value that was not seeded in Awake.
            return _inventory[type];
        }

        public void AddMoney(int amount)
        {
            _money += amount;
            UpdateMoneyUI();
        }

        void UpdateMoneyUI()
        {
            // moneyText must be assigned in the Inspector, because Start calls this right away.
            moneyText.text = "Деньги: " + _money.ToString();
        }
    }
}

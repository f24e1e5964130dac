/*
 * Storage row bound to one ResourceSlot. Initialize stores the slot, and each later UpdateUI call
 * redraws the name and icon and reads the current count from the ResourceStorage singleton.
 */
using RabbitGame.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_ResourceSlot : MonoBehaviour
{
    [SerializeField] private TMP_Text nameText;
    [SerializeField] private TMP_Text countText;
    [SerializeField] private Image Icon;
    private ResourceSlot _slot;

    public void Initialize(ResourceSlot slot)
    {
        _slot = slot;
    }

    public void UpdateUI()
    {
        nameText.text = _slot.resName;
        Icon.sprite = _slot.resIcon;

        countText.text = ResourceStorage.Instance.GetCountResource(_slot.resType).ToString(); 

    }
}

/*
 * Storage window. Start creates one UI row per configured ResourceSlot, and each OpenStoragePanel
 * call shows the panel and refreshes every row, so counts are only current as of the last opening.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RabbitGame.UI
{
	public class StoragePanel : MonoBehaviour
	{
		[SerializeField] private GameObject panel;

		[SerializeField] private Transform parentContent;

		[SerializeField] private GameObject resPrefab;

		[SerializeField] public List<ResourceSlot> slots = new List<ResourceSlot>();
		private List<UI_ResourceSlot> uiSlots = new List<UI_ResourceSlot>();

		private void Start()
		{
			foreach (var res in slots)
			{
				var slot = Instantiate(resPrefab, parentContent).GetComponent<UI_ResourceSlot>();
				uiSlots.Add(slot);
				slot.Initialize(res);
			}
		}

		public void OpenStoragePanel()
		{
			panel.SetActive(true);
			foreach (var uiSlot in uiSlots)
			{
				uiSlot.UpdateUI();
			}
		}
	}
}

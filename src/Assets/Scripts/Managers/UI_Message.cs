/*
 * Message entry whose Init sets the shown TextMeshPro text.
 */
using TMPro;
using UnityEngine;

public class UI_Message : MonoBehaviour
{
	[SerializeField] private TMP_Text messageText;

	public void Init(string text)
	{
		messageText.text = text;
	}
}

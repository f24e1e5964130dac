/*
 * Singleton that spawns a message prefab under the content parent, fills in its text and destroys
 * it after messageTextTime seconds.
 */
using UnityEngine;

public class UI_MessageSystem : MonoBehaviour
{
	[SerializeField] private GameObject contentParent;
	[SerializeField] private GameObject messagePrefab;

	public static UI_MessageSystem Instance;
    [SerializeField] private float messageTextTime = 3f;

	private void Awake() => Instance = this;

	public void AddMessage(string text)
	{
		var message = Instantiate(messagePrefab, contentParent.transform);
		// The prefab must carry a UI_Message component.
		message.GetComponent<UI_Message>().Init(text);
		Destroy(message, messageTextTime);
	}
}

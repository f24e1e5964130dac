using UnityEngine.SceneManagement;

/// <summary>
/// Обёртка над SceneManager.
/// Вызывающий код остаётся абсолютно чистым:
/// Теперь не нужно писать using UnityEngine.SceneManagement
/// </summary>
public static class SceneHandler
{
	/// <summary>
	/// Loads by name. The scene must be listed in the build settings.
	/// </summary>
	public static void LoadSceneByName(string name)
	{
		SceneManager.LoadScene(name);
	}
}

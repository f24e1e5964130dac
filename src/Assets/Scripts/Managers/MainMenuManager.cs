/*
 * Main menu intro transition. Start offsets the orthographic camera size. LoadGame plays a DOTween
 * sequence that animates the size back, fades the overlay image in and shakes the camera, then
 * loads the game scene after a fixed wait.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    [Header("Refs")]
    [SerializeField] private Image fadeImage;
    [SerializeField] private Camera mainCamera;

    [Header("Timings")]
    [SerializeField] private float fadeDuration = 0.8f;
    [SerializeField] private float zoomDuration = 1.2f;
    [SerializeField] private float startDelay = 0.3f;

    [Header("Zoom")]
    [SerializeField] private float startZoomOffset = -1.5f; // Как сильно приблизить старт

    private float startCameraSize;

    private void Start()
    {
        // The original size is stored first because Play animates back to it; with the default
        // offset of -1.5 the camera starts 1.5 units smaller.
        startCameraSize = mainCamera.orthographicSize;
        mainCamera.orthographicSize = startCameraSize + startZoomOffset;
    }

    private void Play()
    {
        Sequence s = DOTween.Sequence();

        // 1. Задержка перед началом
        s.AppendInterval(startDelay);

        // 2. Приближение камеры
        s.Append(mainCamera.DOOrthoSize(startCameraSize, zoomDuration)
                .SetEase(Ease.OutCubic));

        // 3. Фейд одновременно с приближением
        s.Join(fadeImage.DOFade(1f, fadeDuration)
                .SetEase(Ease.OutQuad));

        // 4. ТРЯСКА камеры
        s.Append(mainCamera.transform.DOShakePosition(0.3f, 0.08f, 10, 90, false, true));
    }

    public void LoadGame() => StartCoroutine(StartLevelAnim());

    private IEnumerator StartLevelAnim()
    {
        // Ждем завершения всей DOTween секвенции
        Play();
        // This is a fixed 2 s wait, not a completion callback. With default timings the sequence
        // runs 0.3 + 1.2 + 0.3 = 1.8 s, so longer timings get cut off by the scene load.
        yield return new WaitForSeconds(2f);

        // Переходим на основную сцену
        SceneHandler.LoadSceneByName("SampleScene");
    }
}

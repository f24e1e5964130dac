/*
 * Runs the level's five-minute countdown and scores the result, and owns pausing and exiting to
 * the menu. Update handles Escape, ticks the timer and shows it as minutes:seconds. When time
 * reaches zero, EndGame stops the timer, counts how many goal checks pass, and shows the end panel
 * with a matching verdict.
 */
using RabbitGame.Core;
using RabbitGame.Core.Dirty;
using RabbitGame.Core.Interact;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    [SerializeField] private TMP_Text timeText;
    /// <summary>
    /// Set in Awake to the latest instance.
    /// </summary>
    public static LevelManager Instance;
    /// <summary>
    /// In seconds: 300 is five minutes.
    /// </summary>
    float currentTime = 300f;
    /// <summary>
    /// Cleared by EndGame, so the end-of-level scoring runs only once.
    /// </summary>
    bool isTimerGo = true;
    private bool _isPaused;
    public bool IsPaused => _isPaused;

    [SerializeField] private ChristmassTree tree;
    [SerializeField] private TableItem table;
    [SerializeField] private GameObject PauseMenu;
    [Header("Панель конца игры")] [SerializeField]
    private GameObject endPanel;

    [SerializeField] private TMP_Text endCount;
    private void Awake()
    {
        Instance = this;
        
    }

    private void Update()
    {
        // Если нажата клавиша паузы (например, Escape)
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Была нажата Esc");
            // Escape is handled before the timer check, so pausing still works after the level has
            // ended.
            TogglePause();
        }
        if(!isTimerGo)
            return;
        // While paused, timeScale is 0, which makes deltaTime 0, so the countdown freezes too.
        currentTime -= Time.deltaTime;
		
        // Форматируем время (например, "2:05" вместо "125.12345")
        int minutes = Mathf.FloorToInt(currentTime / 60f);
        // Example: 59.9 gives minutes 0 and seconds 59, shown as 0:59.
        int seconds = Mathf.FloorToInt(currentTime % 60f);
		
        timeText.text = string.Format("{0}:{1:00}", minutes, seconds);
		
        // Конец уровня
        if (currentTime <= 0)
        {
            EndGame();
        }
    }

    private void EndGame()
    {
        isTimerGo = false;
        Debug.Log("Уровень завершен");
        // Seven separate checks below each add one. They cover each of three normal sandwich types
        // against 7, all sandwiches together against 21, dirt level at most 20, at least 70 tree
        // toys, and at least 7 table decorations.
        var goodCount = 0;
        //Если есть бутерброды с колбасой, шпротами и икрой
        if (ResourceStorage.Instance.HasResource(ResourceStorage.ResourceType.SandwichSausageNormal, 7))
            goodCount++;
        if(ResourceStorage.Instance.HasResource(ResourceStorage.ResourceType.SandwichShprotNormal, 7))
            goodCount++;
        if(ResourceStorage.Instance.HasResource(ResourceStorage.ResourceType.SandwichRoeNormal, 7))
            goodCount++;
        //Если кол-во плохих + нормальных бутербродов >= 21
        var count = ResourceStorage.Instance.GetCountResource(ResourceStorage.ResourceType.SandwichBad) + 
                    ResourceStorage.Instance.GetCountResource(ResourceStorage.ResourceType.SandwichSausageNormal) +
                    ResourceStorage.Instance.GetCountResource(ResourceStorage.ResourceType.SandwichRoeNormal) +
                    ResourceStorage.Instance.GetCountResource(ResourceStorage.ResourceType.SandwichShprotNormal);
        // Example: 10 bad sandwiches plus 4 of each normal type is 22, so this goal passes.
        if(count >= 21)
            goodCount++;
        //Если уровень грязи <= 20
        if (DirtyManager.DirtyLevel <= 20f)
            goodCount++;
        //Елка в порядке
        if (tree.ToyAmount >= 70)
            goodCount++;
        //Стол в порядке
        if(table.currentIndex >= 7)
            goodCount++;

        endPanel.gameObject.SetActive(true);
        // The tiers are 7 or more, 5 to 6, 3 to 4, and 0 to 2. For example, 4 passed checks get
        // the third message.
        if (goodCount >= 7)
            endCount.text = $"Идеально! Вы прошли на {goodCount}/8";
        else if(goodCount >= 5)
            endCount.text = $"Неплохо! Вы прошли на {goodCount}/8";
        else if(goodCount >= 3)
            endCount.text = $"Ну, ты старался! Вы прошли на {goodCount}/8";
        else if(goodCount >= 0)
            endCount.text = $"Пу-пу-пу! Вы прошли на {goodCount}/8";
    }

    public void TogglePause()
    {
        _isPaused = !_isPaused;

        if (_isPaused)
        {
            Time.timeScale = 0; // Останавливаем физику и анимации
            PauseMenu.gameObject.SetActive(true); // Показываем UI
        }
        else
        {
            Time.timeScale = 1; // Возвращаем нормальную скорость
            PauseMenu.gameObject.SetActive(false); // Скрываем UI
        }
    }
    
    public void ExitToMenu()
    {
        _isPaused = false;
        // Time.timeScale is global and survives scene loads, so it must be reset before leaving.
        Time.timeScale = 1f; // ОБЯЗАТЕЛЬНО верни время, иначе в меню всё будет стоять
        
        // Загружаем сцену (убедись, что имя совпадает с именем сцены!)
        SceneHandler.LoadSceneByName("MainMenu");
    }
}

/*
 * Holds level and score state. Awake loads every GameObject under Resources/Puzzles and
 * instantiates the one chosen in LevelSelector. InitialiseLevel takes the level's target, and
 * blocks add points through UpdateScore. Update declares a win once the score has stayed at or
 * above the target for two seconds of active play. WinGame and GameOver show their UI, stop
 * scoring and play a sound, while the public load and restart methods replace the level or reload
 * the scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI gameOverText;
    public TextMeshProUGUI winGameText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI winTimerText;
    public Image tutorial;
    public Button restartButton;
    public Button retryButton;
    public Button nextLevelButton;

    /// <summary>
    /// Indexed by level number: LoadLevel(puzzleId) instantiates puzzles[puzzleId], so a valid id
    /// runs from 0 to Length-1.
    /// </summary>
    Object[] puzzles;

    Level level;

    public bool isGameActive;
    public int currentLevel;
    public int targetScore;
    public int score;
    /// <summary>
    /// Points still needed, shown on screen. With target 10 and score 12 it reads -2, because
    /// nothing clamps it.
    /// </summary>
    public int currentScore;
    /// <summary>
    /// Seconds the score has stayed at or above the target while active. It resets to 0 whenever
    /// that stops being true.
    /// </summary>
    public float counter;

    void Awake()
    {
        puzzles = Resources.LoadAll("Puzzles", typeof(GameObject));
        currentLevel = 0;

        AudioSource source = GetComponent<AudioSource>();
        Belrora.Audio.PrepareAudio(source, "Audio");

        // A negative selection loads no level here.
        if (LevelSelector.levelSelect >= 0)
        {
            LoadLevel(LevelSelector.levelSelect);
        }

    }

    public void InitialiseLevel(Level _level)
    {
        targetScore = _level.scoreToBeat;
        
        HideUI();
        
        isGameActive = true;
        score = 0;
       
        // The level index is shown 1-based, so index 0 reads "Level 1".
        levelText.text = "Level " + (currentLevel + 1);
        if(currentLevel == 0)
        {
            tutorial.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // A target of 0 leaves the score text unchanged.
        if (targetScore > 0)
        {
            currentScore = targetScore - score;
            scoreText.text = currentScore.ToString();
        }

        if (score >= targetScore && isGameActive)
        {
            winTimerText.gameObject.SetActive(true);
            counter += Time.deltaTime;
        }
        else
        {
            counter = 0;
        }

        // WinGame clears isGameActive, so it runs only once per level.
        if (counter >= 2 && isGameActive)
        {
            WinGame();
        }

    }

    public void WinGame()
    {
        winGameText.gameObject.SetActive(true);
        restartButton.gameObject.SetActive(true);
        winTimerText.gameObject.SetActive(false);
        // The next-level button is shown after every win except at level index 23.
        if(currentLevel == 23)
        {
            nextLevelButton.gameObject.SetActive(false);
        }
        else
        {
            nextLevelButton.gameObject.SetActive(true);
        }
        
        isGameActive = false;
        Belrora.Audio.Play("Audio/victory3", false, .7f);
        Debug.Log("Level Won");
        // Stores the highest unlocked index and only ever raises it. For example, winning index 2
        // stores 3 unless a higher value is already saved.
        int levelReached = PlayerPrefs.GetInt("levelReached", 0);
        int currentLevelUnlocked = currentLevel + 1;
        if(currentLevelUnlocked > levelReached)
        {
            PlayerPrefs.SetInt("levelReached", currentLevelUnlocked);
        }
        Debug.Log("currentLevel: " + currentLevelUnlocked);
    }

    public void GameOver()
    {
        gameOverText.gameObject.SetActive(true);
        restartButton.gameObject.SetActive(true);
        retryButton.gameObject.SetActive(true);
        winTimerText.gameObject.SetActive(false);
        isGameActive = false;
        Belrora.Audio.Play("Audio/defeat5", false, .7f);
    }

    public void HideUI()
    {
        winGameText.gameObject.SetActive(false);
        gameOverText.gameObject.SetActive(false);
        restartButton.gameObject.SetActive(false);
        retryButton.gameObject.SetActive(false);
        winTimerText.gameObject.SetActive(false);
        nextLevelButton.gameObject.SetActive(false);
    }

    public void UpdateScore(int scoreToAdd)
    {
        score = score + scoreToAdd;
    }

    public void LoadLevel(int puzzleId)
    {
        // FindWithTag returns a single object, so only one object per tag is destroyed. Destroy
        // takes effect at the end of the frame, after the new level is created.
        Destroy(GameObject.FindWithTag("Level"));
        Destroy(GameObject.FindWithTag("DeleteOnReset"));
        Instantiate(puzzles[puzzleId], transform.position, transform.rotation);
        currentLevel = puzzleId;
    }

    public void NextLevel()
    {
        LoadLevel(currentLevel + 1);
    }

    public void PreviousLevel()
    {
        // There is no level before the first, so the first stays.
        if (currentLevel > 0) LoadLevel(currentLevel - 1);
    }

    public void CurrentLevel()
    {
        LoadLevel(currentLevel);
    }

    /// <summary>
    /// Reloading the scene runs Awake again, which reloads the level picked in LevelSelector.
    /// </summary>
    public void RestartGame()
    {
        score = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); 
    }


}

/*
 * Sets up the level-select screen from the saved levelReached value and loads scenes when buttons
 * call it. In Start, a door stays clickable only while its index is at most levelReached, and the
 * first levelReached entries of emptyDoors are shown while the same entries of openDoors are
 * hidden. GameScene leaves the chosen level in the static levelSelect for the Main scene to read.
 * ResetPlayerPrefs and UnlockAll rewrite the saved value and redraw the doors straight away.
 */
using MidaLin;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelSelector : MonoBehaviour
{
    /// <summary>
    /// Holds -1 until a level is picked; it is static, so it keeps its value across the scene load.
    /// </summary>
    public static int levelSelect = -1;

    public Button[] doors;
    public GameObject[] emptyDoors;
    public GameObject[] openDoors;

    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("levelReached"));
        int levelReached = PlayerPrefs.GetInt("levelReached", 0);

        for (int i = 0; i < doors.Length; i++)
        {
            // Example: with levelReached 2, doors 0 to 2 stay clickable and doors 3 onward are
            // disabled.
            if (i > levelReached)
            {
                doors[i].interactable = false;
            }
        }

        for (int i = 0; i < emptyDoors.Length; i++)
        {
            // i <= levelReached - 1 picks the first levelReached entries; with 0 saved, none are
            // changed.
            if (i <= levelReached - 1)
            {
                emptyDoors[i].SetActive(true);
            }
        }
        for (int i = 0; i < openDoors.Length; i++)
        {
            if (i <= levelReached - 1)
            {
                openDoors[i].SetActive(false);
            }
        }
    }

    public void GameScene(int level)
    {
        Global.LoadScene("Main");
        levelSelect = level;
    }

    public void LevelSelect()
    {
        Global.LoadScene("LevelSelect");
    }

    public void LoadMenu()
    {
        Global.LoadScene("BelroraMenu");
    }

    public void ResetPlayerPrefs()
    {
        PlayerPrefs.SetInt("levelReached", 0);

        int levelReached = PlayerPrefs.GetInt("levelReached", 0);

        // Only doors above index 0 are disabled, so door 0 keeps its current state.
        for (int i = 0; i < doors.Length; i++)
        {
            if (i > levelReached)
            {
                doors[i].interactable = false;
            }

        }
        for (int i = 0; i < emptyDoors.Length; i++)
        {

            emptyDoors[i].SetActive(false);

        }
        for (int i = 0; i < openDoors.Length; i++)
        {

            openDoors[i].SetActive(true);

        }
    }

    public void UnlockAll()
    {
        // The next Start reads this saved value to decide which doors to enable.
        PlayerPrefs.SetInt("levelReached", 24);

        for (int i = 0; i < doors.Length; i++)
        {
            doors[i].interactable = true;
        }
        for (int i = 0; i < emptyDoors.Length; i++)
        {

            emptyDoors[i].SetActive(false);

        }
        for (int i = 0; i < openDoors.Length; i++)
        {

            openDoors[i].SetActive(true);

        }
    }

}

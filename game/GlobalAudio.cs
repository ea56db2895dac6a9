/*
 * Switches the AudioSource on the scene object named Music on or off from the stored Audio/Music
 * option.
 */
using UnityEngine;


public class GlobalAudio : MonoBehaviour
{

    public static void UpdateAudio()
    {
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        print(MidaLin.Options.Get("Audio/Music"));
        // 0 enables the music and 1 disables it; any other value leaves it unchanged.
        if (MidaLin.Options.Get("Audio/Music") == 0)
        {
            music.enabled = true;
        }
        if (MidaLin.Options.Get("Audio/Music") == 1)
        {
            music.enabled = false;

        }
    }
}

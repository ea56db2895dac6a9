/*
 * Keeps a single music object across scene loads. The first instance claims the static slot and
 * survives loads, and any later copy destroys itself.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    private static Music instance = null;
    public static Music Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            // Returning here keeps the duplicate from reaching DontDestroyOnLoad.
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}

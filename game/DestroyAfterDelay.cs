/*
 * Removes the object 1.5 s after it starts. The poof and open sound fire 0.01 s earlier, before
 * destruction would cancel the Invoke.
 */
using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour
{
    public GameObject poofEffect;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Poof", 1.49f);
        Destroy(gameObject, 1.5f);
    }

    void Poof()
    {
        GameObject poof = Instantiate(poofEffect, transform.position, transform.rotation);
        poof.transform.parent = null;
        Belrora.Audio.Play("Audio/open1", true, .5f);
    }
}

using UnityEngine;

public class Train : MonoBehaviour
{
    public ParticleSystem trainParticle;

    private AudioSource audioData;
    // Start is called before the first frame update
    void Start()
    {
        audioData = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Every tap restarts the particle effect and sound. Taps over UI are not filtered out here.
    /// </summary>
    void OnMouseDown()
    {
        trainParticle.Play();
        audioData.Play();
    }
}

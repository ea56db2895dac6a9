using UnityEngine;

public class Breakable : MonoBehaviour
{
    float delay = .5f;
    float countdown;

    public GameObject poofEffect;

    // Start is called before the first frame update
    void Start()
    {
        countdown = delay; 
    }

    // Update is called once per frame
    void Update()
    {
        countdown -= Time.deltaTime;
        // Removed with a poof half a second after Start, counted in scaled time.
        if (countdown <= 0)
        {
            Instantiate(poofEffect, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}

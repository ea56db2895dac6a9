using UnityEngine;
using UnityEngine.UI;
public class Objective : MonoBehaviour
{
    private GameManager gameManager;
    public GameObject sleepParticle;

    Rigidbody objectiveRb;
    void Awake()
    {
        // Assumes sleepParticle is assigned in the inspector; Awake throws otherwise.
        sleepParticle.gameObject.SetActive(true);

        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();

        objectiveRb = GetComponent<Rigidbody>();

        //Delete redball if theres one left over from redo/back
        Destroy(GameObject.FindWithTag("DeleteOnReset"));
    }

    // Update is called once per frame
    void Update()
    {
        // Any single axis at 1 or more counts as moving; slower drift lets the win timer keep
        // counting.
        if (objectiveRb != null)
        {

            //If moving endtimer and disable timer
            //objective is tiny < 0.7 so Mathf.Abs 1f should be fine
            if (Mathf.Abs(objectiveRb.velocity.y) >= 1f
                || Mathf.Abs(objectiveRb.velocity.x) >= 1f
                || Mathf.Abs(objectiveRb.velocity.z) >= 1f)
            {
                //Reset timer
                gameManager.counter = 0f;
                gameManager.winTimerText.gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Losing only triggers while the game is active, so a landing after the game has ended is
        // ignored.
        if (other.gameObject.CompareTag("Floor") && gameManager.isGameActive)
        {
            gameManager.GameOver();
            sleepParticle.gameObject.SetActive(false);
        }
    }
}

/*
 * Looks up the object named Game Manager at Start and passes this level to its InitialiseLevel.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public int scoreToBeat;

    void Start()
    {
        GameObject.Find("Game Manager").GetComponent<GameManager>().InitialiseLevel(this);
    }
}

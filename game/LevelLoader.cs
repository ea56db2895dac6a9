/*
 * Loads every GameObject in the Puzzles resources folder once in Awake, then spawns one by index
 * at this object's position and rotation.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{

    Object[] puzzles;
    private void Awake()
    {
        puzzles = Resources.LoadAll("Puzzles", typeof(GameObject));
    }

    public void LoadLevel(int puzzleId)
    {
        Instantiate(puzzles[puzzleId], transform.position, transform.rotation);
    }
}

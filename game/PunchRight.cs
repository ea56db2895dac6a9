/*
 * On spawn, uses iTween to move the object along local z to minus punchDistance over 0.3 s, then,
 * starting at 0.25 s, moves it back to local z 0 over 2 s.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class PunchRight : MonoBehaviour
{
    //Code for Punch so its modular between Left and Right
    public float punchDistance;

    void Start()
    {
        //Start invokes the movement methods
        MoveTo();
        // Invoke finds MoveBack by its name as a string, so renaming that method stops the return.
        Invoke("MoveBack", 0.25f);
    }

    private void MoveTo()
    {
        Hashtable hash = new Hashtable();
        // The value is negated so a positive punchDistance drives this punch toward negative local
        // z.
        hash.Add("z", -punchDistance);
        hash.Add("time", 0.3f);
        hash.Add("easetype", "easeInOutCirc");
        hash.Add("islocal", true);
        iTween.MoveTo(gameObject, hash);
    }

    private void MoveBack()
    {
        Hashtable hash = new Hashtable();
        hash.Add("z", 0f);
        hash.Add("time", 2f);
        hash.Add("easetype", "easeOutQuart");
        hash.Add("islocal", true);
        iTween.MoveTo(gameObject, hash);
    }
}

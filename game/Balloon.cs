/*
 * Moves this object out along its local x axis to xDistance, then eases it back to local x 0,
 * while a two-point line is redrawn each frame between the balloon and gift objects.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    public float xDistance;

    public GameObject balloon;
    public GameObject gift;

    private LineRenderer line;


    // Start is called before the first frame update
    void Start()
    {
        line = gameObject.GetComponent<LineRenderer>();
        line.SetWidth(0.1f, 0.01f);

        line.SetVertexCount(2);

        MoveTo();
        // The return starts at 1 s, which is half a second after the 0.5 s outward tween has
        // ended.
        Invoke("MoveBack", 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (balloon != null && gift != null)
        {
            line.SetPosition(0, balloon.transform.position);
            line.SetPosition(1, gift.transform.position);
        }
    }

    void MoveTo()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x", xDistance, "time", 0.5f, "easetype", "easeInOutCirc", "islocal", true));
	}
	void MoveBack()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x", 0f, "time", 3f, "easetype", "easeOutQuart", "islocal", true));
	}
}

/*
 * While the right mouse button is held, vertical mouse movement tilts the object about its local x
 * axis, scaled by angle and frame time. Each frame the x rotation is then kept between 15 and 35
 * degrees.
 */
using UnityEngine;

public class CameraTilt : MonoBehaviour
{
    public float angle = 5;
    public float angleLimit = 25;
    public float upperBound = 5;
    private Vector3 mouseOrigin;
    private bool isPanning;

    // Update is called once per frame
    void Update()
    {
        mouseOrigin = Input.mousePosition;

        if (Input.GetMouseButtonDown(1))
        {
            isPanning = true;
        }
        if (!Input.GetMouseButton(1))
        {
            isPanning = false;
        }

        if (isPanning)
        {

            float mouseY = Input.GetAxis("Mouse Y");


            transform.Rotate(Vector3.left, -mouseY * angle * Time.deltaTime);
        }

        // eulerAngles.x is read in the 0–360 range, so a tilt above the horizon, such as -10 read
        // as 350, trips the upper clamp and ends at 35.
        if (transform.eulerAngles.x < 15)
        {
            transform.rotation = Quaternion.Euler(15, transform.eulerAngles.y, transform.eulerAngles.z);
        }
        if (transform.eulerAngles.x > 35)
        {
            transform.rotation = Quaternion.Euler(35, transform.eulerAngles.y, transform.eulerAngles.z);
        }


    }
}

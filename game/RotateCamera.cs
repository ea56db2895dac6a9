/*
 * Moves the camera each frame. While the right mouse button is held, mouse X turns it about the
 * vertical axis and mouse Y raises it. The Horizontal and Vertical axes do the same at their own
 * speeds. Afterwards the height is clamped between lowerBound and upperBound.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public float rotationSpeed = 50f;
    public float climbSpeed = 5f;
    public float lowerBound;
    public float upperBound = 5f;
    public float panSpeed = 70f;

    private Vector3 mouseOrigin;
    private bool isPanning;     // Is the camera being panned?
    void Update()
    {
        mouseOrigin = Input.mousePosition;

        if (Input.GetMouseButtonDown(1))
        {
            isPanning = true;
        }

        // isPanning stays true only from a right-button press until the first frame the button is
        // no longer held.
        if (!Input.GetMouseButton(1))
        {
            isPanning = false;
        }

        if (isPanning)
        {
            float mouseX = Input.GetAxis("Mouse X");
            float mouseY = Input.GetAxis("Mouse Y");

            // Example: with mouseX 1, panSpeed 70 and a 0.02 s frame, this turns the camera 1.4
            // degrees.
            transform.Rotate(Vector3.down, -mouseX * panSpeed * Time.deltaTime);
            // Translate works in local space by default, so this climbs along the camera's own up
            // axis.
            transform.Translate(Vector3.up * mouseY * climbSpeed * Time.deltaTime);
        }

        float horizontal = Input.GetAxis("Horizontal");
        transform.Rotate(Vector3.down, horizontal * rotationSpeed * Time.deltaTime);

        float vertical = Input.GetAxis("Vertical");
        transform.Translate(Vector3.up * vertical * climbSpeed * Time.deltaTime);
        // The clamp runs after both the mouse and key moves, so neither can leave the height
        // range.
        if (transform.position.y < lowerBound)
        {
            transform.position = new Vector3(transform.position.x, lowerBound, transform.position.z);
        }

        if (transform.position.y > upperBound)
        {
            transform.position = new Vector3(transform.position.x, upperBound, transform.position.z);
        }
    }
}

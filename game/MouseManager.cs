/*
 * Each frame, casts a ray from the mouse through the main camera, up to 50 units and only against
 * clickableLayer, then sets the cursor texture from the tag of the object it hits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseManager : MonoBehaviour
{
    public LayerMask clickableLayer;
    public Texture2D defaultCursor;
    public Texture2D target;
    public Texture2D gift;
    public Texture2D interactable;
    // Update is called once per frame
    void Update()
    {
        //Raycast for mouse hover function
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 50, clickableLayer.value))
        {
            // Any of these six tags shows the gift cursor.
            if (hit.collider.gameObject.tag == "Block" || hit.collider.gameObject.tag == "Bounce" || hit.collider.gameObject.tag == "Punch" ||
                hit.collider.gameObject.tag == "Balloon" || hit.collider.gameObject.tag == "Bomb" || hit.collider.gameObject.tag == "Openable")
            {
                Cursor.SetCursor(gift, Vector2.zero, CursorMode.Auto);

            }
            // A hit whose tag is in neither group leaves the previous cursor in place.
            if (hit.collider.gameObject.tag == "Interactable")
            {
                Cursor.SetCursor(interactable, Vector2.zero, CursorMode.Auto);

            }

        }
        //If you aren't hovering over anything its the default cursor
        else
        {
            // With Vector2.zero as the hotspot, the click point is the texture's top-left corner.
            Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
        }
    }
}

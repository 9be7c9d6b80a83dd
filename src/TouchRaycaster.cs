/*
 * Turns touches into mouse-style messages. A touch that begins over a collider within 100 units
 * sends OnMouseDown to the hit object, which is stored. Any touch that ends sends OnMouseUp to
 * that one stored object, which is shared by all touches.
 */
using UnityEngine;
public class TouchRaycaster : MonoBehaviour
{
    private GameObject dragObject;
    public void Start()
    {
    }
    public void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit, 100))
                {
                    dragObject = hit.transform.gameObject;
                    dragObject.SendMessage("OnMouseDown");
                }
            }
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                if (dragObject)
                    dragObject.SendMessage("OnMouseUp");
                // Cleared even when nothing was stored, so a second ending touch sends no repeat
                // OnMouseUp.
                dragObject = null;
            }
        }
    }
}

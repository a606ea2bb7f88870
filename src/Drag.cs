/*
 * Lets the pointer drag this object without it jumping. On mouse-down it records the gap between
 * the object and the pointer's world point. Each drag frame reapplies that gap and pins z to 0,
 * and mouse-up shows the cursor again. Subscribers to the three events are told about each phase
 * after it has been handled.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

    void OnMouseDown()
    {		
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if(ActionDownEvent != null)
		{
			ActionDownEvent();
		}
	}

    void OnMouseDrag()
    {
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);
		if(ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
		if(ActionUpEvent != null)
		{
			ActionUpEvent();
		}
    }
}

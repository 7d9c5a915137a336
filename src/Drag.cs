/*
 * Lets the player drag an object by mouse or touch while keeping the grabbed point under the
 * cursor. The cursor is hidden while the object is held, and down, move and up events go to any
 * listeners. Objects tagged Item are kept inside a fixed rectangle.
 */
using UnityEngine;
using System;

// Script/Component 맨위 좌표계로 끌어다 놓은 컴포턴트에는 BoxCollider가 자동으로 붙게 됩니다.

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;
	
	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time; adding it back on each drag
	/// frame keeps the object's centre from jumping onto the cursor.
	/// </summary>
	private Vector3 offset;
	
	
	void OnMouseDown ()
	{
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				//입력한 좌표치입니다.
		Screen.showCursor = false;
		
		if (ActionDownEvent != null)
			ActionDownEvent ();
	}
	

	
	void OnMouseDrag ()
	{
		Vector3 cursorPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint (cursorPoint) + offset;
		
		transform.position = cursorPosition;
		
		if (ActionMoveEvent != null)
			ActionMoveEvent ();
		
		// Item objects are clamped to x from -1.71 to 1.622259 and y from -2.93 to 1.37, so a drag
		// to x 2.0 is set back to 1.622259; each assignment goes through Vector2, so z becomes 0.
		if (gameObject.transform.tag == "Item") {
		
				if (gameObject.transform.position.x >= 1.622259f) {
					
					gameObject.transform.position = new Vector2 (1.622259f, gameObject.transform.position.y);
				}
		
				if (gameObject.transform.position.x <= -1.71f) {
					
					gameObject.transform.position = new Vector2 (-1.71f, gameObject.transform.position.y);
				}
		
			
				if (gameObject.transform.position.y >= 1.37f) {
					
					gameObject.transform.position = new Vector2 (gameObject.transform.position.x, 1.37f);
				}
				
				if (gameObject.transform.position.y <= -2.93f) {
					
					gameObject.transform.position = new Vector2 (gameObject.transform.position.x, -2.93f);
				}
		
		}
		
	}
	
	void OnMouseUp ()
	{
		
		
		Screen.showCursor = true;
		
		if (ActionUpEvent != null)
			ActionUpEvent ();
	}
	
}

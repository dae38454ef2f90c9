/*
 * Lets the player drag this object with the mouse, keeping it on the z = 0 plane, and raises down,
 * move and up events so other scripts can react at each stage of a drag.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class Drag : MonoBehaviour {
	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;

	private Vector3 screenPoint;
	private Vector3 offset;

	void OnMouseDown()
	{
		// Stores the gap between the object and the pointer so the grab point holds instead of
		// snapping the object onto the cursor.
		offset = gameObject.transform.position -
		Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));

		if (null != ActionDownEvent) ActionDownEvent();
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		// Z is forced to 0 whatever depth the projection gives.
		gameObject.transform.position =  new Vector3(curPosition.x,curPosition.y, 0);
		if (null != ActionMoveEvent) ActionMoveEvent();
	}

	void OnMouseUp()
	{
		Cursor.visible = true;
		if (null != ActionUpEvent) ActionUpEvent();
	}

}

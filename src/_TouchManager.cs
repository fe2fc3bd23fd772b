using UnityEngine;
using System.Collections;

public class _TouchManager : MonoBehaviour {
	public ArrayList touches = new ArrayList();
	
	//Variables only used by the simulation of the touch phase using the mouse
	private Vector3 lastMousePosition;
	
	/// <summary>
	/// The left mouse button is reported as a touch with fingerId 10, so mouse and finger input go
	/// out as the same broadcasts. Runs once a frame, as the button's down and up do; touches holds
	/// the frame's touches.
	/// </summary>
	void Update () {
		MyTouch d = new MyTouch();
		touches.Clear();
		
		if (Input.GetMouseButton(0)) {
			d = new MyTouch();
			//Using the mouse as the first finger
			d.fingerId = 10;
			d.position = Input.mousePosition;
			d.deltaTime = Time.deltaTime;
			d.deltaPosition = Input.mousePosition - lastMousePosition;
			
			//Same approach as the Input.touches.Phase
			if (Input.GetMouseButtonDown(0)) {
				d.phase = TouchPhase.Began;
			} else {
				// A squared travel above 1 means the cursor moved more than one pixel since the
				// last frame.
				if (d.deltaPosition.sqrMagnitude > 1f) {
					d.phase = TouchPhase.Moved;
				} else {
					d.phase = TouchPhase.Stationary;
				}
			}
			
			d.tapCount = 1;
			lastMousePosition = d.position;
			
			SendMessage(d);
			touches.Insert(0, d);
		} else if (Input.GetMouseButtonUp(0)) {
			d = new MyTouch();
			d.fingerId = 10;
			d.position = Input.mousePosition;
			d.deltaTime = Time.deltaTime;
			d.deltaPosition = Input.mousePosition - lastMousePosition;
			d.phase = TouchPhase.Ended;
			d.tapCount = 1;
			lastMousePosition = d.position;
			
			SendMessage(d);
			touches.Insert(0, d);
		}
		
		for(int i = 0; i < Input.touches.Length; i++)
		{
			d = new MyTouch();
			
			Touch t = Input.GetTouch(i);
		
			d.fingerId = t.fingerId;
			d.position = t.position;
			d.deltaTime = t.deltaTime;
			d.deltaPosition = t.deltaPosition;
			d.phase = t.phase;
			d.tapCount = t.tapCount;
			
			SendMessage(d);
			touches.Insert(i, d);
		}
	}
	
	/// <summary>
	/// Stationary touches are never broadcast. Canceled goes out under the Ended message name, so
	/// Ended listeners must check the phase argument to tell them apart.
	/// </summary>
	void SendMessage(MyTouch t) {
		switch(t.phase) {
			case TouchPhase.Began:
				Messenger.Broadcast<MyTouch, TouchPhase>(TouchPhase.Began.ToString(), t, TouchPhase.Began);
				break;
			case TouchPhase.Canceled:
				Messenger.Broadcast<MyTouch, TouchPhase>(TouchPhase.Ended.ToString(), t, TouchPhase.Canceled);
				break;
			case TouchPhase.Ended:
				Messenger.Broadcast<MyTouch, TouchPhase>(TouchPhase.Ended.ToString(), t, TouchPhase.Ended);
				break;
			case TouchPhase.Moved:
				Messenger.Broadcast<MyTouch, TouchPhase>(TouchPhase.Moved.ToString(), t, TouchPhase.Moved);
				break;
		}
	}
}

public struct MyTouch
{
	public int fingerId;
	public Vector2 position;
	public float deltaTime;
	public Vector2 deltaPosition;
	public TouchPhase phase;
	public int tapCount;
}

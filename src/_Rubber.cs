/*
 * Draws a band from Begin toward target on every physics step. Stretch measures the distance in
 * pixels, turns it into a percent of MaxLength, and narrows Middle's sprite as the band lengthens.
 * Shot collapses the band back onto Begin.
 */
using UnityEngine;
using System.Collections;

public class _Rubber : MonoBehaviour {

	public GameObject Begin;
	public GameObject Middle;
	public GameObject End;
	public float MaxLength;
	public float MaxHeight;
	
	public Quaternion angle;
	public float length;
	public float lengthPercent;

	public GameObject target;
	
	// Use this for initialization
	void Start () {
	}
	
	public void Stretch() {
		Vector3 t = target.transform.position;
		// Length is kept in pixels because the sprite dimensions take pixels, and End's position
		// divides it back into world units.
		length = Vector3.Distance(t, Begin.transform.position) * Util.PixelsPerMeter();
		
		lengthPercent = Util.ValueToPercent(length, MaxLength);
		// Height shrinks as the band lengthens: at half of MaxLength it is half of MaxHeight, and
		// above MaxLength it drops below zero.
		float height = Util.PercentToValue((100-lengthPercent), MaxHeight);
		
		angle = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(t.y - Begin.transform.position.y, t.x - Begin.transform.position.x) * 180 / Mathf.PI));
		
		End.transform.localPosition = new Vector3(length/Util.PixelsPerMeter(), 0, 0);
		End.transform.rotation = angle;
		Middle.transform.rotation = angle;
		
		Middle.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(length, height);
		
	}

	public void Shot() {
		End.transform.position = Begin.transform.position;
		End.transform.rotation = Quaternion.Euler(Vector3.zero);
		Middle.transform.rotation = Quaternion.Euler(Vector3.zero);
		Middle.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(0, MaxHeight);
	}
	
	void FixedUpdate () {
		Stretch();
	}
	
	void TouchDown(ArrayList touches) {
		
	}
	
	void TouchUp() {
		
	}
}

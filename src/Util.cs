/*
 * Static helpers convert a value to and from a percent of a maximum, and look up the object named
 * "Camera" on every call for world mapping and pixel scale.
 */
using UnityEngine;

public class Util {
	public static float ValueToPercent(float value, float maxValue) {
		// A maxValue of zero gives infinity or NaN instead of an exception.
		return (value / maxValue) * 100;
	}
	
	public static float PercentToValue(float percent, float maxValue) {
		return ((percent / 100) * maxValue);
	}

	public static Vector3 ScreenToWorld(Vector3 coordinates) {
		Camera cam = GameObject.Find("Camera").GetComponent<tk2dCamera>().GetComponent<Camera>();
		return cam.ScreenToWorldPoint(coordinates);
	}

	public static float PixelsPerMeter() {
		tk2dCamera cam = GameObject.Find("Camera").GetComponent<tk2dCamera>();
		return cam.CameraSettings.orthographicPixelsPerMeter;
	}

	public static Quaternion CalculateAngle(Vector3 begin, Vector3 end) {
		float angle = Mathf.Atan2(end.y - begin.y, end.x - begin.x) * 180 / Mathf.PI;
		return Quaternion.Euler(0, 0, angle);
	}
}

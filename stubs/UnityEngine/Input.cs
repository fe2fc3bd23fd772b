// Stand-in for the engine's (Unity's) camera, screen and input: an orthographic camera, a fixed
// screen size, the mouse and the touches the host sets for each step.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		internal static void ResetState() { }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
	}
}

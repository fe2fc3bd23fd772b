// Stand-in for the engine's (Unity's) camera, screen and input: an orthographic camera, a fixed
// screen size, the mouse and the touches the host sets for each step.
using System.Collections.Generic;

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

	/// <summary>
	/// The mouse and the touches of the current step. The host holds fingers and the mouse button
	/// down with SetTouch and SetMouse and lets them go with LiftTouch; each step's touches get
	/// their phases from the change since the step before.
	/// </summary>
	public static class Input
	{
		private static SortedDictionary<int, Vector2> held = new SortedDictionary<int, Vector2>();
		private static SortedDictionary<int, Vector2> before = new SortedDictionary<int, Vector2>();
		private static bool mouseHeld, mouseNow, mouseBefore;
		private static Vector3 mouseAt;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseBefore; }

		/// <summary>Host: the finger is down at this screen point (pixels) from the next step on.</summary>
		public static void SetTouch(int fingerId, Vector2 position) { held[fingerId] = position; }

		/// <summary>Host: the finger is lifted; the next step reports it Ended where it was.</summary>
		public static void LiftTouch(int fingerId) { held.Remove(fingerId); }

		/// <summary>Host: the left mouse button's state and the pointer from the next step on.</summary>
		public static void SetMouse(bool pressed, Vector3 position)
		{
			mouseHeld = pressed;
			mouseAt = position;
		}

		// Called by the engine at the start of each step.
		internal static void NextFrame()
		{
			List<Touch> list = new List<Touch>();
			foreach (KeyValuePair<int, Vector2> finger in held)
			{
				Vector2 last;
				bool known = before.TryGetValue(finger.Key, out last);
				TouchPhase phase = !known ? TouchPhase.Began : (finger.Value != last ? TouchPhase.Moved : TouchPhase.Stationary);
				list.Add(Make(finger.Key, finger.Value, known ? finger.Value - last : Vector2.zero, phase));
			}
			foreach (KeyValuePair<int, Vector2> finger in before)
				if (!held.ContainsKey(finger.Key)) list.Add(Make(finger.Key, finger.Value, Vector2.zero, TouchPhase.Ended));
			touches = list.ToArray();
			before = new SortedDictionary<int, Vector2>(held);
			mouseBefore = mouseNow;
			mouseNow = mouseHeld;
			mousePosition = mouseAt;
		}

		private static Touch Make(int fingerId, Vector2 position, Vector2 delta, TouchPhase phase)
		{
			return new Touch { fingerId = fingerId, position = position, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}

		internal static void ResetState()
		{
			held.Clear();
			before.Clear();
			touches = new Touch[0];
			mouseHeld = mouseNow = mouseBefore = false;
			mouseAt = mousePosition = Vector3.zero;
		}
	}

	/// <summary>The screen: its size in pixels is this stand-in's fixed setting.</summary>
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>
	/// An orthographic camera filling the screen: orthographicSize is half the view's height in
	/// world units, the screen's middle shows the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5;

		private float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = UnitsPerPixel;
			return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z));
		}

		/// <summary>x and y run 0..1 across the view; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float unit = UnitsPerPixel;
			return new Vector3(local.x / (Screen.width * unit) + 0.5f, local.y / (Screen.height * unit) + 0.5f, local.z);
		}
	}
}

// Stand-in for the TouchScript plug-in: the TouchManager that reports touches as events, the
// touches themselves, and the mobile input source that reads the engine's touches.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript
{
	public interface ITouch
	{
		Vector2 Position { get; }
		Vector2 PreviousPosition { get; }
	}

	/// <summary>A touch as an input source tracks it, in screen pixels.</summary>
	internal class TouchPoint : ITouch
	{
		public Vector2 Position { get; set; }
		public Vector2 PreviousPosition { get; set; }
	}

	public class TouchEventArgs : EventArgs
	{
		public IList<ITouch> Touches { get; private set; }

		public TouchEventArgs(IList<ITouch> touches) { Touches = touches; }
	}

	public class TouchManager : MonoBehaviour
	{
		private static TouchManager instance;

		public static TouchManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<TouchManager>();
					if (instance == null) instance = new GameObject("TouchManager").AddComponent<TouchManager>();
				}
				return instance;
			}
		}

		public event EventHandler<TouchEventArgs> TouchesBegan;
		public event EventHandler<TouchEventArgs> TouchesMoved;
		public event EventHandler<TouchEventArgs> TouchesEnded;
		public event EventHandler<TouchEventArgs> TouchesCancelled;

		public int NumberOfTouches { get { return ActiveTouches.Count; } }
		public IList<ITouch> ActiveTouches { get; private set; } = new List<ITouch>();

		/// <summary>
		/// An input source's changes of one step: each group that has touches goes out as one event.
		/// Begun touches join ActiveTouches before their event, ended and cancelled ones leave it
		/// before theirs.
		/// </summary>
		internal void Report(List<ITouch> began, List<ITouch> moved, List<ITouch> ended, List<ITouch> cancelled)
		{
			foreach (ITouch touch in began) ActiveTouches.Add(touch);
			Raise(TouchesBegan, began);
			Raise(TouchesMoved, moved);
			foreach (ITouch touch in ended) ActiveTouches.Remove(touch);
			Raise(TouchesEnded, ended);
			foreach (ITouch touch in cancelled) ActiveTouches.Remove(touch);
			Raise(TouchesCancelled, cancelled);
		}

		private void Raise(EventHandler<TouchEventArgs> handler, List<ITouch> touches)
		{
			if (handler != null && touches.Count > 0) handler(this, new TouchEventArgs(touches));
		}

		internal static void ResetState() { instance = null; }
	}
}

namespace TouchScript.InputSources
{
	/// <summary>
	/// Reads the engine's touches every step while enabled and reports their changes to
	/// TouchManager; stationary touches are not reported, and touches it never saw begin are
	/// ignored. Switched off, it cancels the touches it holds.
	/// </summary>
	public class MobileInput : MonoBehaviour
	{
		private Dictionary<int, TouchPoint> points = new Dictionary<int, TouchPoint>();

		private void Update()
		{
			List<ITouch> began = new List<ITouch>(), moved = new List<ITouch>(), ended = new List<ITouch>(), cancelled = new List<ITouch>();
			foreach (TouchPoint point in points.Values) point.PreviousPosition = point.Position;
			foreach (Touch touch in Input.touches)
			{
				TouchPoint point;
				if (touch.phase == TouchPhase.Began)
				{
					point = new TouchPoint { Position = touch.position, PreviousPosition = touch.position };
					points[touch.fingerId] = point;
					began.Add(point);
					continue;
				}
				if (touch.phase == TouchPhase.Stationary || !points.TryGetValue(touch.fingerId, out point)) continue;
				point.Position = touch.position;
				if (touch.phase == TouchPhase.Moved)
				{
					moved.Add(point);
					continue;
				}
				points.Remove(touch.fingerId);
				if (touch.phase == TouchPhase.Ended) ended.Add(point);
				else cancelled.Add(point);
			}
			TouchManager.Instance.Report(began, moved, ended, cancelled);
		}

		private void OnDisable()
		{
			if (points.Count == 0) return;
			List<ITouch> cancelled = new List<ITouch>(points.Values);
			points.Clear();
			TouchManager.Instance.Report(new List<ITouch>(), new List<ITouch>(), new List<ITouch>(), cancelled);
		}
	}
}

// The game's using lines name these namespaces; it calls nothing in them.
namespace TouchScript.Gestures
{
	internal static class Namespace { }
}

namespace TouchScript.Gestures.TransformGestures
{
	internal static class Namespace { }
}

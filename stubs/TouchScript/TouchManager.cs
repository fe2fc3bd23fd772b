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

		internal static void ResetState() { instance = null; }
	}
}

namespace TouchScript.InputSources
{
	public class MobileInput : MonoBehaviour
	{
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

// Stand-in for the engine's (Unity's) renderers, audio and particles. Nothing is drawn or heard:
// a renderer's bounds follow the 2D Toolkit sprite on its object, a line renderer keeps its
// points, an audio source records that it plays, and a particle system is alive for its duration
// after it is enabled or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// Centred on the object, as large as the sprite it draws (no sprite: no size).
		public Bounds bounds
		{
			get
			{
				tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
				Vector3 size = sprite != null ? Vector3.Scale(sprite.Size, transform.lossyScale) : Vector3.zero;
				return new Bounds(transform.position, size);
			}
		}
	}

	public class LineRenderer : Renderer
	{
		// A new line has two points at the origin.
		private List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

		public float startWidth;
		public float endWidth;

		public int positionCount { get { return points.Count; } }

		public Vector3 GetPosition(int index) { return points[index]; }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		// Points kept up to the new count; added ones start at the origin.
		public void SetVertexCount(int count)
		{
			while (points.Count > count && points.Count > 0) points.RemoveAt(points.Count - 1);
			while (points.Count < count) points.Add(Vector3.zero);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Count)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			points[index] = position;
		}
	}

	public class AudioSource : Behaviour
	{
		private bool playing;

		// There is no clip to come to an end: a source plays until it is stopped or disabled.
		public bool isPlaying { get { return playing && isActiveAndEnabled; } }

		public void Play()
		{
			if (!this || !isActiveAndEnabled)
			{
				Debug.Log("Can not play a disabled audio source");
				return;
			}
			playing = true;
		}

		public void Stop() { playing = false; }

		private void OnDisable() { playing = false; }
	}

	// A Component in the engine; a Behaviour here so that it hears OnEnable, as the engine's
	// particle system plays each time its object is enabled (play on awake).
	public class ParticleSystem : Behaviour
	{
		public float duration = 5;
		private float playedAt = float.NegativeInfinity;

		public void Play() { playedAt = Time.time; }

		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			if (Time.time < playedAt + duration) return true;
			if (withChildren)
				foreach (Transform child in transform.children)
					foreach (ParticleSystem ps in child.GetComponents<ParticleSystem>())
						if (ps.IsAlive(true)) return true;
			return false;
		}

		private void OnEnable() { Play(); }
	}
}

// Stand-in for the engine's (Unity's) Transform: a place in the hierarchy, with position, rotation
// and scale composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		private Vector3 localPos;
		private Quaternion localRot = Quaternion.identity;
		private Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		/// <summary>
		/// Searches direct children by exact name only; Unity's Find also takes a path such as
		/// "a/b" and walks down through the hierarchy.
		/// </summary>
		public Transform Find(string childName)
		{
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		// Keeps the world position, rotation and scale unless told otherwise.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			gameObject.ChangeActivation(() =>
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = newParent;
				if (newParent != null) newParent.children.Add(this);
				if (!worldPositionStays) return;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				position = pos;
			});
		}

		private static float Div(float a, float b) { return b == 0 ? a : a / b; }

		internal void Collect(List<GameObject> into)
		{
			into.Add(gameObject);
			foreach (Transform child in children) child.Collect(into);
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value.Proper; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value).Proper; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Vector3 InverseTransformVector(Vector3 v)
		{
			Vector3 r = Quaternion.Inverse(rotation) * v;
			Vector3 s = lossyScale;
			return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
		}

		// Moves in this object's own axes, as the engine's default.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}
}

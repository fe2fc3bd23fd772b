// Stand-in for the engine's (Unity's) 2D physics: bodies, colliders, contacts, sleep, queries and
// layers, stepped by Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, -1); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) { return new Collider2D[0]; }
		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask) { return new Collider2D[0]; }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) { return new RaycastHit2D(); }

		internal static void Simulate(float deltaTime) { }
		internal static void ResetState() { }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public struct LayerMask
	{
		private int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

		public static int NameToLayer(string layerName) { return -1; }
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;

		public Vector2 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode) { }
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode) { AddForce(force, mode); }
		public bool IsAwake() { return false; }
	}

	public class Collider2D : Behaviour
	{
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class SpringJoint : Component
	{
	}
}

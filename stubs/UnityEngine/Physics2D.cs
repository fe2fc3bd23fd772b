// Stand-in for the engine's (Unity's) 2D physics: bodies under gravity, circle and axis-aligned box
// colliders, contacts sent as OnCollisionEnter2D, sleep, queries, and the layers with the pairs
// that don't collide, read from the game's project settings (ProjectSettings/Physics2DSettings.txt
// beside the program); stepped by Engine. Rotation and joints are not simulated.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		private const float Slop = 0.005f;          // overlap left in place, so a resting contact lasts
		private const float Release = 0.02f;        // gap at which a contact ends
		private const float Friction = 0.4f;
		private const float Bounce = 0.1f;          // restitution of impacts faster than 1 m/s
		private const float SleepSpeed = 0.05f;
		private const float TimeToSleep = 0.5f;
		private const float WakeSpeed = 0.5f;       // an approach this fast wakes a sleeping body

		private class Contact
		{
			public Collider2D a, b;
			public Vector2 normal;                  // from a to b
			public Vector2 impact;                  // b's velocity less a's when they met
		}

		private struct Shape
		{
			public bool circle;
			public Vector2 center;
			public Vector2 half;                    // a box's half size
			public float radius;
		}

		private static List<Contact> touching = new List<Contact>();
		private static Dictionary<string, int> layers;
		private static int[] collides;              // per layer, the mask of layers it collides with

		/// <summary>
		/// The default mask here is -1, which takes in every layer; Unity's default query mask
		/// leaves out the Ignore Raycast layer. The same holds for the Raycast overload below.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, -1); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Overlapping(new Shape { circle = true, center = point, radius = radius }, layerMask);
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Vector2 half = new Vector2(Math.Abs(pointB.x - pointA.x), Math.Abs(pointB.y - pointA.y)) / 2;
			return Overlapping(new Shape { center = (pointA + pointB) / 2, half = half }, layerMask);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			if (dir == Vector2.zero) return hit;
			float nearest = distance;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = RayDistance(ShapeOf(c), origin, dir);
				if (t >= 0 && t <= nearest)
				{
					nearest = t;
					hit.collider = c;
					hit.point = origin + dir * t;
				}
			}
			return hit;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}

		internal static int NameToLayer(string layerName)
		{
			LoadSettings();
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		// Reads the layer names and the pairs that don't collide, once, as the engine reads its
		// project settings: lines "layer<tab>number<tab>name" and "ignore<tab>name<tab>name".
		private static void LoadSettings()
		{
			if (layers != null) return;
			layers = new Dictionary<string, int>();
			collides = new int[32];
			for (int i = 0; i < 32; i++) collides[i] = -1;
			string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Physics2DSettings.txt");
			if (!File.Exists(path))
			{
				Debug.LogError("Physics 2D settings not found: " + path);
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0] == "layer") layers[parts[2]] = int.Parse(parts[1]);
				else if (parts.Length == 3 && parts[0] == "ignore")
				{
					int a = layers[parts[1]], b = layers[parts[2]];
					collides[a] &= ~(1 << b);
					collides[b] &= ~(1 << a);
				}
			}
		}

		private static bool LayersCollide(int a, int b)
		{
			LoadSettings();
			return (collides[a & 31] & (1 << b)) != 0;
		}

		// The colliders taking part: enabled, on active objects in the scene (prefabs are not).
		private static List<Collider2D> Colliders()
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Object o in Engine.FindAll(typeof(Collider2D)))
				if (((Collider2D)o).enabled) found.Add((Collider2D)o);
			return found;
		}

		private static Collider2D[] Overlapping(Shape query, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			Vector2 normal;
			foreach (Collider2D c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(query, ShapeOf(c), out normal) > 0) found.Add(c);
			return found.ToArray();
		}

		private static Shape ShapeOf(Collider2D c)
		{
			Vector3 scale = c.transform.lossyScale;
			// The shape is centred on the transform's position alone; Unity also adds the
			// collider's offset, which these collider classes don't have.
			Shape s = new Shape { center = c.transform.position };
			CircleCollider2D circle = c as CircleCollider2D;
			if (circle != null)
			{
				s.circle = true;
				s.radius = circle.radius * Mathf.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			}
			else
			{
				Vector2 size = ((BoxCollider2D)c).size;
				s.half = new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)) / 2;
			}
			return s;
		}

		// How deep two shapes overlap (negative: the gap between them), and the normal from a to b.
		private static float Overlap(Shape a, Shape b, out Vector2 normal)
		{
			Vector2 d = b.center - a.center;
			if (a.circle && b.circle)
			{
				float dist = d.magnitude;
				normal = dist > 1e-6f ? d / dist : Vector2.up;
				return a.radius + b.radius - dist;
			}
			if (a.circle)
			{
				float depth = CircleBox(b, a, out normal);
				normal = -normal;
				return depth;
			}
			if (b.circle) return CircleBox(a, b, out normal);
			float ox = a.half.x + b.half.x - Math.Abs(d.x), oy = a.half.y + b.half.y - Math.Abs(d.y);
			if (ox < 0 && oy < 0)
			{
				normal = d.normalized;
				return -Mathf.Sqrt(ox * ox + oy * oy);
			}
			if (ox < oy)
			{
				normal = new Vector2(d.x < 0 ? -1 : 1, 0);
				return ox;
			}
			normal = new Vector2(0, d.y < 0 ? -1 : 1);
			return oy;
		}

		// A circle against a box; the normal points from the box to the circle.
		private static float CircleBox(Shape box, Shape circle, out Vector2 normal)
		{
			Vector2 d = circle.center - box.center;
			Vector2 nearest = new Vector2(Mathf.Clamp(d.x, -box.half.x, box.half.x), Mathf.Clamp(d.y, -box.half.y, box.half.y));
			if (nearest.x == d.x && nearest.y == d.y)
			{
				float px = box.half.x - Math.Abs(d.x), py = box.half.y - Math.Abs(d.y);
				if (px < py)
				{
					normal = new Vector2(d.x < 0 ? -1 : 1, 0);
					return circle.radius + px;
				}
				normal = new Vector2(0, d.y < 0 ? -1 : 1);
				return circle.radius + py;
			}
			Vector2 away = d - nearest;
			float dist = away.magnitude;
			normal = away / dist;
			return circle.radius - dist;
		}

		// Distance along a unit direction to the shape; 0 from inside it, -1 when missed.
		private static float RayDistance(Shape s, Vector2 origin, Vector2 dir)
		{
			Vector2 m = origin - s.center;
			if (s.circle)
			{
				float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - s.radius * s.radius;
				if (c <= 0) return 0;
				float disc = b * b - c;
				if (disc < 0 || b > 0) return -1;
				return -b - Mathf.Sqrt(disc);
			}
			float enter = 0, exit = float.PositiveInfinity;
			float[] o = { m.x, m.y }, d = { dir.x, dir.y }, h = { s.half.x, s.half.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > h[i]) return -1;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : -1;
		}

		private static bool Moving(Rigidbody2D body) { return body != null && body.awake && !body.isKinematic; }

		private static float InverseMass(Rigidbody2D body) { return Moving(body) ? 1 / body.mass : 0; }

		private static Vector2 Velocity(Rigidbody2D body) { return body != null ? body.velocity : Vector2.zero; }

		private static void Wake(Collider2D c)
		{
			Rigidbody2D body = c.attachedRigidbody;
			if (body != null) body.WakeUp();
		}

		private static Contact Find(Collider2D a, Collider2D b)
		{
			foreach (Contact c in touching)
				if (ReferenceEquals(c.a, a) && ReferenceEquals(c.b, b) || ReferenceEquals(c.a, b) && ReferenceEquals(c.b, a))
				{
					c.a = a;
					c.b = b;
					return c;
				}
			return null;
		}

		// One step: gravity and forces; contacts, OnCollisionEnter2D for the new ones (with the
		// velocities they met at); velocities solved, bodies moved, overlaps pushed apart, still
		// bodies put to sleep.
		internal static void Simulate(float deltaTime)
		{
			if (deltaTime <= 0) return;
			List<Collider2D> colliders = Colliders();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (Object o in Engine.FindAll(typeof(Rigidbody2D))) bodies.Add((Rigidbody2D)o);
			foreach (Rigidbody2D body in bodies)
			{
				if (Moving(body)) body.linearVelocity += (gravity * body.gravityScale + body.force / body.mass) * deltaTime;
				body.force = Vector2.zero;
			}

			foreach (Contact c in touching.ToArray())
				if (Gone(c.a) || Gone(c.b))
				{
					touching.Remove(c);
					Wake(c.a);
					Wake(c.b);
				}
			List<Contact> solved = new List<Contact>(), begun = new List<Contact>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb || !Moving(ra) && !Moving(rb)) continue;
					Contact contact = Find(a, b);
					Vector2 normal;
					float depth = Overlap(ShapeOf(a), ShapeOf(b), out normal);
					if (!LayersCollide(a.gameObject.layer, b.gameObject.layer) || depth < -Release)
					{
						if (contact != null)
						{
							touching.Remove(contact);
							Wake(a);
							Wake(b);
						}
						continue;
					}
					if (contact == null)
					{
						if (depth <= 0) continue;
						contact = new Contact { a = a, b = b, impact = Velocity(rb) - Velocity(ra) };
						touching.Add(contact);
						begun.Add(contact);
					}
					// Pressed together this fast, new contact or lasting, a sleeping body wakes.
					if (Vector2.Dot(Velocity(rb) - Velocity(ra), normal) < -WakeSpeed)
					{
						Wake(a);
						Wake(b);
					}
					contact.normal = normal;
					if (depth > 0) solved.Add(contact);
				}

			foreach (Contact c in begun)
			{
				SendEnter(c.a, c.b, c.impact);
				SendEnter(c.b, c.a, -c.impact);
			}
			solved.RemoveAll(c => Gone(c.a) || Gone(c.b));
			bodies.RemoveAll(b => b.destroyed || !b.gameObject.activeInHierarchy);
			for (int k = 0; k < 8; k++)
				foreach (Contact c in solved) SolveVelocity(c, k == 0);
			foreach (Rigidbody2D body in bodies)
				if (body.awake && body.linearVelocity != Vector2.zero) Move(body, body.linearVelocity * deltaTime);
			for (int k = 0; k < 4; k++)
				foreach (Contact c in solved) SolvePosition(c);

			foreach (Rigidbody2D body in bodies)
			{
				if (!body.awake) continue;
				body.stillTime = body.linearVelocity.magnitude < SleepSpeed ? body.stillTime + deltaTime : 0;
				if (body.stillTime >= TimeToSleep)
				{
					body.awake = false;
					body.linearVelocity = Vector2.zero;
				}
			}

		}

		// Takes off the approaching velocity (with a little bounce on a hard impact) and, with it, the
		// sliding velocity up to the friction's share.
		private static void SolveVelocity(Contact c, bool first)
		{
			Rigidbody2D ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
			float ia = InverseMass(ra), ib = InverseMass(rb);
			if (ia + ib == 0) return;
			Vector2 rel = Velocity(rb) - Velocity(ra);
			float vn = Vector2.Dot(rel, c.normal);
			if (vn >= 0) return;
			float j = -(1 + (first && vn < -1 ? Bounce : 0)) * vn / (ia + ib);
			Vector2 impulse = c.normal * j;
			Vector2 slide = rel - c.normal * vn;
			float vt = slide.magnitude;
			if (vt > 1e-6f) impulse -= slide / vt * Mathf.Min(vt / (ia + ib), Friction * j);
			if (ia > 0) ra.linearVelocity -= impulse * ia;
			if (ib > 0) rb.linearVelocity += impulse * ib;
		}

		private static void SolvePosition(Contact c)
		{
			Rigidbody2D ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
			float ia = InverseMass(ra), ib = InverseMass(rb);
			if (ia + ib == 0) return;
			Vector2 normal;
			float depth = Overlap(ShapeOf(c.a), ShapeOf(c.b), out normal);
			if (depth <= Slop) return;
			Vector2 push = normal * ((depth - Slop) * 0.8f / (ia + ib));
			if (ia > 0) Move(ra, -push * ia);
			if (ib > 0) Move(rb, push * ib);
		}

		private static void Move(Rigidbody2D body, Vector2 by)
		{
			Vector3 p = body.transform.position;
			body.transform.position = new Vector3(p.x + by.x, p.y + by.y, p.z);
		}

		private static bool Gone(Collider2D c) { return c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy; }

		private static void SendEnter(Collider2D self, Collider2D other, Vector2 relativeVelocity)
		{
			if (Gone(self)) return;
			Collision2D collision = new Collision2D
			{
				gameObject = other.gameObject,
				collider = other,
				rigidbody = other.attachedRigidbody,
				relativeVelocity = relativeVelocity
			};
			// Sent only to the collider's own object; Unity also delivers collision messages to
			// the object of the attached Rigidbody2D when that body sits on a parent.
			Engine.Send(self.gameObject, "OnCollisionEnter2D", collision, true);
		}

		internal static void ResetState() { touching.Clear(); }
	}

	/// <summary>
	/// Holds only the collider and the point. Unity's hit also carries the normal, distance and
	/// fraction, and converts to bool by whether anything was hit; this struct has neither.
	/// </summary>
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

		public static int NameToLayer(string layerName) { return Physics2D.NameToLayer(layerName); }
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public float angularVelocity;
		public float gravityScale = 1;
		internal Vector2 linearVelocity;
		internal Vector2 force;
		internal bool awake = true;
		internal float stillTime;
		private bool kinematic;

		// Setting a velocity other than zero wakes the body, as does any force.
		public Vector2 velocity
		{
			get { return linearVelocity; }
			set
			{
				linearVelocity = value;
				if (value != Vector2.zero) WakeUp();
			}
		}

		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				kinematic = value;
				WakeUp();
			}
		}

		public Vector2 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		// A kinematic body takes no force; an impulse changes the velocity at once, a force over the
		// next step.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (kinematic) return;
			if (mode == ForceMode2D.Impulse) linearVelocity += force / mass;
			else this.force += force;
			WakeUp();
		}

		/// <summary>
		/// The position argument is ignored and only the force is applied; Unity also adds torque
		/// from the position's offset to the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode) { AddForce(force, mode); }
		public bool IsAwake() { return awake; }

		internal void WakeUp()
		{
			awake = true;
			stillTime = 0;
		}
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

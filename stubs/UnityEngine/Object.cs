// Stand-in for the engine's (Unity's) object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour. Lifecycle, messages, coroutines and scenes are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }
		private string objectName = "";

		// A destroyed object compares equal to null and is false as a bool.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// Two objects are equal only when they are the same one, destroyed or not.
		public static bool operator ==(Object a, Object b)
		{
			if (!ReferenceEquals(a, null) && !ReferenceEquals(b, null)) return ReferenceEquals(a, b);
			Object other = ReferenceEquals(a, null) ? b : a;
			return ReferenceEquals(other, null) || other.destroyed;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? !this : ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			// Marks the root of the object's hierarchy, so a call on a child or on a child's
			// component keeps the whole tree; Unity applies this only to root objects and warns
			// when it is given a child.
			if (go) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Engine.Instantiate(original, position, rotation, parent);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.FindAll(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isPrefab;
		internal bool awakened;
		private bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			// Made while the game runs, it is live at once; a scene's objects awaken once it is built.
			awakened = !Engine.Building;
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		// A prefab is an asset, outside every scene: never active in a hierarchy.
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform parent = transform.parent;
				if (parent == null) return !isPrefab;
				return parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			ChangeActivation(() => active = value);
		}

		// Makes the change, then wakes or puts to sleep each object below that it turned on or off.
		internal void ChangeActivation(Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now && !before[i]) Engine.Activate(tree[i]);
				else if (!now && before[i]) Engine.Deactivate(tree[i]);
			}
		}

		/// <summary>
		/// A plain string comparison: a tag not defined in the project just gives false here, where
		/// Unity reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			Engine.SerializerDefaults(c);
			components.Add(c);
			if (awakened && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy && !isPrefab) return null;
			Component own = GetComponent(type);
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			// Climbs through every parent without checking whether it is active, where Unity's
			// version without includeInactive only returns components on active objects.
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			if (!Engine.Send(this, methodName, value, true))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the whole name only, so a name containing '/' is compared literally; Unity takes
		/// such a name as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awakened;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		internal override string GetName() { return go.name; }
		internal override void SetName(string value) { go.name = value; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awakened || destroyed || !gameObject.activeInHierarchy) return;
				Engine.Message(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object routine = Engine.Call(this, methodName, value);
			return routine is IEnumerator ? Engine.StartCoroutine(this, (IEnumerator)routine, methodName) : null;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

		// Calls the method of that name without parameters after the delay, in scaled time.
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal long lastStep;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}

// Stand-in for the engine's (Unity's) player loop: it runs the scripts as the engine does
// (Awake, OnEnable, Start, FixedUpdate, physics, Invoke, coroutines, Update, OnDisable, OnDestroy),
// sends messages by name, loads the scenes the host registers, and gives the host Step and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		private class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
		}

		private static List<GameObject> objects = new List<GameObject>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Invocation> invocations = new List<Invocation>();
		private static List<Object> destroyQueue = new List<Object>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static List<string> sceneOrder = new List<string>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool building;
		private static string pendingLoad;
		private static AsyncOperation pendingOperation;
		private static long stepCount;

		/// <summary>Every line the game logged (Debug.Log, print, OpenURL, errors), in order.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Exceptions thrown by the game's scripts; the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>The host registers each scene by name with the method that builds it.</summary>
		public static void RegisterScene(string sceneName, Action build)
		{
			if (!scenes.ContainsKey(sceneName)) sceneOrder.Add(sceneName);
			scenes[sceneName] = build;
		}

		/// <summary>Loads a scene at once, as the engine loads the first scene.</summary>
		public static void LoadScene(string sceneName) { Load(sceneName); }

		/// <summary>Marks an object and its children as an asset: outside the scene, only instantiated.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Advances the game by the given number of physics steps (0.02 s times timeScale each).</summary>
		public static void Step(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				stepCount++;
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.elapsed += Time.deltaTime;
				Input.NextFrame();
				RunStarts();
				// Each step runs one FixedUpdate and one Update and never sends LateUpdate. Unity
				// may run several FixedUpdates per frame or none, and skips them at a timeScale of
				// 0; here they still run, with a deltaTime of 0. Unity also resumes yield-null and
				// WaitForSeconds coroutines after Update, while RunCoroutines here comes before
				// it.
				Broadcast("FixedUpdate");
				Physics2D.Simulate(Time.deltaTime);
				RunCoroutines();
				RunInvocations();
				Broadcast("Update");
				ProcessDestroys();
				if (pendingLoad != null)
				{
					string sceneName = pendingLoad;
					pendingLoad = null;
					Load(sceneName);
					if (pendingOperation != null) pendingOperation.isDone = true;
					pendingOperation = null;
				}
			}
		}

		/// <summary>Advances the game by whole seconds of scaled time at a time scale of 1.</summary>
		public static void Run(float seconds) { Step((int)Math.Round(seconds / 0.02f)); }

		/// <summary>Drops every object and all engine state, as between two runs of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects = new List<GameObject>();
			coroutines.Clear();
			invocations.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			pendingLoad = null;
			pendingOperation = null;
			building = false;
			QuitRequested = false;
			Log.Clear();
			Errors.Clear();
			Time.timeScale = 1;
			Time.deltaTime = 0.02f;
			Time.elapsed = 0;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			PlayerPrefs.Clear();
			Messenger.Reset();
			Physics2D.ResetState();
			Input.ResetState();
			TouchScript.TouchManager.ResetState();
		}

		internal static bool Building { get { return building; } }

		internal static void RequestQuit() { QuitRequested = true; }

		internal static AsyncOperation RequestLoad(string sceneName, bool async)
		{
			pendingLoad = sceneName;
			pendingOperation = async ? new AsyncOperation() : null;
			return pendingOperation;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Objects() { return objects.FindAll(g => !g.destroyed); }

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		private static void Load(string sceneName)
		{
			Action build;
			if (!scenes.TryGetValue(sceneName, out build))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
				return;
			}
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.keptOnLoad && !go.isPrefab) DestroyNow(go);
			int first = objects.Count;
			Application.loadedLevelName = sceneName;
			Application.loadedLevel = sceneOrder.IndexOf(sceneName);
			building = true;
			try { build(); }
			finally { building = false; }
			List<GameObject> created = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in created)
				if (go.activeInHierarchy) Activate(go);
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy) Send(go, "OnLevelWasLoaded", Application.loadedLevel, false);
		}

		internal static void Activate(GameObject go)
		{
			if (building || go.destroyed) return;
			bool first = !go.awakened;
			go.awakened = true;
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awakened) AwakeComponent(c);
				else if (!first && c is Behaviour && ((Behaviour)c).enabled) Message(c, "OnEnable", null);
				if (!go.activeInHierarchy) break;
			}
		}

		internal static void AwakeComponent(Component c)
		{
			if (c.awakened) return;
			c.awakened = true;
			Message(c, "Awake", null);
			if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && c.gameObject.activeInHierarchy)
				Message(c, "OnEnable", null);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awakened && c is Behaviour && ((Behaviour)c).enabled) Message(c, "OnDisable", null);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
			}
		}

		private static void RunStarts()
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || !b.awakened || b.started || !b.enabled || b.destroyed || !go.activeInHierarchy) continue;
					b.started = true;
					object routine = Call(b, "Start", null, false);
					if (routine is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)routine, "Start");
				}
			}
		}

		// Sends a per-step message to every started, enabled behaviour of the active objects.
		private static void Broadcast(string message)
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.started && b.enabled && !b.destroyed && go.activeInHierarchy) Message(b, message, null);
				}
			}
		}

		/// <summary>Calls the message on one component if it declares it; false when it does not.</summary>
		internal static bool Message(Component c, string methodName, object arg)
		{
			MethodInfo m = Find(c.GetType(), methodName, arg != null);
			if (m == null) return false;
			Invoke(c, m, arg);
			return true;
		}

		/// <summary>Calls the method by name and hands back what it returns (a coroutine's enumerator).</summary>
		internal static object Call(Component c, string methodName, object arg, bool required = true)
		{
			MethodInfo m = Find(c.GetType(), methodName, arg != null);
			if (m == null)
			{
				if (!required) return null;
				Debug.LogError("Method '" + methodName + "' not found on " + c.GetType().Name);
				return null;
			}
			return Invoke(c, m, arg);
		}

		/// <summary>Sends a message to every script on the object, enabled or not.</summary>
		internal static bool Send(GameObject go, string methodName, object arg, bool scriptsOnly)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && (c is MonoBehaviour || !scriptsOnly) && Message(c, methodName, arg)) any = true;
			return any;
		}

		private static object Invoke(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		// The most derived declaration of that name wins, whatever its visibility; one taking a
		// parameter is preferred when an argument is given, one without parameters otherwise.
		private static MethodInfo Find(Type type, string methodName, bool withArg)
		{
			string key = type.FullName + ":" + methodName + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
					if (n <= 1 && fallback == null) fallback = m;
				}
				if (found == null) found = fallback;
			}
			methods[key] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		private static void Advance(Coroutine co)
		{
			co.waitingFor = null;
			co.resumeAt = 0;
			co.lastStep = stepCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Errors.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				more = false;
			}
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			if (current is WaitForSeconds) co.resumeAt = (Time.elapsed + ((WaitForSeconds)current).seconds);
			else if (current is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)current, null);
			else co.waitingFor = current;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.lastStep == stepCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.resumeAt > 0 && Time.elapsed + 1e-4 < co.resumeAt) continue;
				if (co.waitingFor is AsyncOperation && !((AsyncOperation)co.waitingFor).isDone) continue;
				if (co.waitingFor is Coroutine && !((Coroutine)co.waitingFor).done) continue;
				Advance(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			invocations.Add(new Invocation { owner = owner, methodName = methodName, due = Time.elapsed + delay });
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invocations.Exists(i => i.owner == (object)owner && i.methodName == methodName);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && i.methodName == methodName);
		}

		private static void RunInvocations()
		{
			List<Invocation> due = invocations.FindAll(i => i.due <= Time.elapsed + 1e-4);
			foreach (Invocation i in due)
			{
				invocations.Remove(i);
				if (i.owner.destroyed) continue;
				MethodInfo m = Find(i.owner.GetType(), i.methodName, false);
				if (m != null && m.GetParameters().Length == 0) Invoke(i.owner, m, null);
				else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			destroyQueue.Add(obj);
		}

		private static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj is GameObject) DestroyNow((GameObject)obj);
				else if (obj is Component) DestroyComponent((Component)obj);
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			go.transform.Collect(tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray()) DestroyComponent(c);
			foreach (GameObject g in tree) g.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.RemoveAll(g => g.destroyed);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awakened && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Message(c, "OnDisable", null);
			if (c.awakened) Message(c, "OnDestroy", null);
			if (c is MonoBehaviour)
			{
				StopCoroutines((MonoBehaviour)c, null);
				invocations.RemoveAll(i => i.owner == (object)c);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
		}
	}
}

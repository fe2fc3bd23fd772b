// Stand-in for the Messenger event bus plug-in: listeners by event name with 0 to 3 typed
// arguments, events marked permanent, and Cleanup, which drops the listeners of every other event.
using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();
	private static List<string> permanent = new List<string>();

	public static void MarkAsPermanent(string eventType)
	{
		if (!permanent.Contains(eventType)) permanent.Add(eventType);
	}

	public static void Cleanup()
	{
		foreach (string eventType in new List<string>(listeners.Keys))
			if (!permanent.Contains(eventType)) listeners.Remove(eventType);
	}

	public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U>(string eventType, Action<T, U> handler) { Add(eventType, handler); }
	public static void AddListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

	public static void RemoveListener(string eventType, Action handler) { Remove(eventType, handler); }
	public static void RemoveListener<T>(string eventType, Action<T> handler) { Remove(eventType, handler); }
	public static void RemoveListener<T, U>(string eventType, Action<T, U> handler) { Remove(eventType, handler); }
	public static void RemoveListener<T, U, V>(string eventType, Action<T, U, V> handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		Action handler = Get<Action>(eventType);
		if (handler != null) handler();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Action<T> handler = Get<Action<T>>(eventType);
		if (handler != null) handler(arg1);
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		Action<T, U> handler = Get<Action<T, U>>(eventType);
		if (handler != null) handler(arg1, arg2);
	}

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
	{
		Action<T, U, V> handler = Get<Action<T, U, V>>(eventType);
		if (handler != null) handler(arg1, arg2, arg3);
	}

	// A listener of another signature than the event's existing ones is refused.
	private static void Add(string eventType, Delegate handler)
	{
		Delegate existing;
		listeners.TryGetValue(eventType, out existing);
		if (existing != null && existing.GetType() != handler.GetType())
			throw new InvalidOperationException("Listener of " + handler.GetType().Name + " for event " + eventType + ", which has listeners of " + existing.GetType().Name);
		listeners[eventType] = Delegate.Combine(existing, handler);
	}

	private static void Remove(string eventType, Delegate handler)
	{
		Delegate existing;
		// When the event has no listeners this returns quietly; the Messenger plug-in throws a
		// ListenerException on such a removal.
		if (!listeners.TryGetValue(eventType, out existing)) return;
		Delegate rest = Delegate.Remove(existing, handler);
		if (rest == null) listeners.Remove(eventType);
		else listeners[eventType] = rest;
	}

	// A broadcast of another signature than the listeners' is an error; none listening does nothing.
	private static D Get<D>(string eventType) where D : Delegate
	{
		Delegate handler;
		if (!listeners.TryGetValue(eventType, out handler)) return null;
		if (!(handler is D))
			throw new InvalidOperationException("Broadcast of " + typeof(D).Name + " for event " + eventType + ", whose listeners are " + handler.GetType().Name);
		return (D)handler;
	}

	internal static void Reset()
	{
		listeners.Clear();
		permanent.Clear();
	}
}

// Stand-in for the Messenger: named broadcasts with one or two arguments to the listeners added
// under that name.
using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate> ();

	public static void AddListener<T> (string eventType, Action<T> handler)
	{
		listeners [eventType] = Delegate.Combine (Listeners (eventType), handler);
	}

	public static void AddListener<T, U> (string eventType, Action<T, U> handler)
	{
		listeners [eventType] = Delegate.Combine (Listeners (eventType), handler);
	}

	public static void RemoveListener<T> (string eventType, Action<T> handler)
	{
		listeners [eventType] = Delegate.Remove (Listeners (eventType), handler);
	}

	public static void RemoveListener<T, U> (string eventType, Action<T, U> handler)
	{
		listeners [eventType] = Delegate.Remove (Listeners (eventType), handler);
	}

	public static void Broadcast<T> (string eventType, T arg)
	{
		(Listeners (eventType) as Action<T>)?.Invoke (arg);
	}

	public static void Broadcast<T, U> (string eventType, T arg1, U arg2)
	{
		(Listeners (eventType) as Action<T, U>)?.Invoke (arg1, arg2);
	}

	private static Delegate Listeners (string eventType)
	{
		listeners.TryGetValue (eventType, out Delegate added);
		return added;
	}
}

// Stand-in for the Messenger event helper: listeners by message name, called by Broadcast. A
// broadcast that nobody listens to does nothing.
public delegate void Callback ();
public delegate void Callback<T> (T arg1);

public static class Messenger
{
	internal static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate> ();

	internal static void Add (string eventType, Delegate handler)
	{
		listeners [eventType] = Delegate.Combine (listeners.GetValueOrDefault (eventType), handler);
	}

	public static void AddListener (string eventType, Callback handler)
	{
		Add (eventType, handler);
	}

	public static void Broadcast (string eventType)
	{
		(listeners.GetValueOrDefault (eventType) as Callback)?.Invoke ();
	}
}

public static class Messenger<T>
{
	public static void AddListener (string eventType, Callback<T> handler)
	{
		Messenger.Add (eventType, handler);
	}

	public static void Broadcast (string eventType, T arg1)
	{
		(Messenger.listeners.GetValueOrDefault (eventType) as Callback<T>)?.Invoke (arg1);
	}
}

using System;
using System.Collections.Generic;

/// <summary>
/// The game's event hub: delivers each raised event to the listeners of its type.
/// </summary>
public class Events
{
	public static Events instance = new Events();

	private Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

	public void AddListener<T>(Action<T> listener) where T : GameEvent
	{
		Delegate d;
		listeners.TryGetValue(typeof(T), out d);
		listeners[typeof(T)] = Delegate.Combine(d, listener);
	}

	public void RemoveListener<T>(Action<T> listener) where T : GameEvent
	{
		Delegate d;
		if(listeners.TryGetValue(typeof(T), out d))
			listeners[typeof(T)] = Delegate.Remove(d, listener);
	}

	public void Raise(GameEvent e)
	{
		Delegate d;
		if(listeners.TryGetValue(e.GetType(), out d) && d != null)
			d.DynamicInvoke(e);
	}
}

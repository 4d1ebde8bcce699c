/*
 * Static event bus keyed by event name. Listeners are kept as one multicast delegate per name, so
 * RemoveListener takes off an equal delegate (same target and method), and a listener may remove
 * itself while the event is being dispatched.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Action> s_events = new Dictionary<string, Action>();

	public static void AddListener(string eventName, Action cb)
	{
		Action listeners;
		s_events.TryGetValue(eventName, out listeners);
		s_events[eventName] = listeners + cb;
	}

	public static void RemoveListener(string eventName, Action cb)
	{
		Action listeners;
		if (s_events.TryGetValue(eventName, out listeners))
		{
			s_events[eventName] = listeners - cb;
		}
	}

	public static void DispatchEvent(string eventName)
	{
		Action listeners;
		if (s_events.TryGetValue(eventName, out listeners) && listeners != null)
		{
			listeners();
		}
	}
}

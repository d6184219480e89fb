// Stand-in for Unity's UnityEventBase (UnityEngine.Events): the list of runtime listeners an event calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();

		internal void Add(Delegate call)
		{
			if (call != null)
			{
				listeners.Add(call);
			}
		}

		internal void Remove(Delegate call)
		{
			listeners.Remove(call);
		}

		// A copy, so a listener may add or remove listeners while the event runs.
		internal Delegate[] Calls()
		{
			return listeners.ToArray();
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}
	}
}

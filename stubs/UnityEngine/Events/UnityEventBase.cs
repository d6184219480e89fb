// Stand-in for Unity's UnityEventBase (UnityEngine.Events): the list of runtime listeners an event calls (a copy made by
// Instantiate starts without them, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		private List<Delegate> listeners;

		private List<Delegate> Listeners
		{
			get { return listeners ?? (listeners = new List<Delegate>()); }
		}

		internal void Add(Delegate call)
		{
			if (call != null)
			{
				Listeners.Add(call);
			}
		}

		internal void Remove(Delegate call)
		{
			Listeners.Remove(call);
		}

		// A copy, so a listener may add or remove listeners while the event runs.
		internal Delegate[] Calls()
		{
			return Listeners.ToArray();
		}

		public void RemoveAllListeners()
		{
			Listeners.Clear();
		}
	}
}

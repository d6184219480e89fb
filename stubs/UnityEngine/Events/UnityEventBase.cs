// Stand-in for Unity's UnityEventBase (UnityEngine.Events): the listeners an event calls. Those the start's table adds
// stand for the scene file's (persistent) ones: a copy made by Instantiate keeps them, pointed at the copy's objects;
// listeners added at run time are not copied, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		private List<Delegate> persistent;

		[NonSerialized]
		private List<Delegate> listeners;

		private List<Delegate> Persistent
		{
			get { return persistent ?? (persistent = new List<Delegate>()); }
		}

		private List<Delegate> Listeners
		{
			get { return listeners ?? (listeners = new List<Delegate>()); }
		}

		internal void Add(Delegate call)
		{
			if (call != null && !(EngineLoop.Wiring && Persistent.Contains(call)))
			{
				(EngineLoop.Wiring ? Persistent : Listeners).Add(call);
			}
		}

		internal void Remove(Delegate call)
		{
			Listeners.Remove(call);
		}

		// A copy, so a listener may add or remove listeners while the event runs.
		internal Delegate[] Calls()
		{
			var calls = new List<Delegate>(Persistent);
			calls.AddRange(Listeners);
			return calls.ToArray();
		}

		// The copy for an instantiated object: the persistent listeners on objects inside the copy, pointed at their copies.
		internal UnityEventBase Copy(IDictionary<object, object> map)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.listeners = null;
			copy.persistent = new List<Delegate>();
			foreach (var call in Persistent)
			{
				object target;
				if (call.Target != null && map.TryGetValue(call.Target, out target))
				{
					copy.persistent.Add(Delegate.CreateDelegate(call.GetType(), target, call.Method));
				}
			}
			return copy;
		}

		public void RemoveAllListeners()
		{
			Listeners.Clear();
		}
	}
}

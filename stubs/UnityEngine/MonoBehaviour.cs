// Stand-in for Unity's MonoBehaviour: message methods found by name, and coroutines run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool live;     // awake, enabled and on an active object: OnEnable was sent

		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			lock (messages)
				if (messages.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						if (found == null || m.GetParameters().Length == 0) found = m;
				if (found != null) break;
			}
			lock (messages) messages[key] = found;
			return found;
		}

		// Calls a message method by name; an exception is logged, as Unity does, and the frame goes on.
		internal bool Send(string name, object arg = null)
		{
			var m = FindMessage(GetType(), name);
			if (m == null) return false;
			try
			{
				var ps = m.GetParameters();
				object result = m.Invoke(this, ps.Length == 0 ? null : new[] { arg });
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner == null || !owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartRoutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopRoutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { EngineLoop.StopRoutines(this, c => c == routine); }
		public void StopAllCoroutines() { EngineLoop.StopRoutines(this, c => true); }
	}
}

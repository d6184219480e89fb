// Stand-in for Unity's Coroutine: a running routine of a MonoBehaviour; another coroutine can wait for it.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal int waitFrame;
		internal bool waitAtEnd;
		internal float waitUntil;
		internal bool done;

		internal Coroutine() { }
	}
}

// Stand-in for Unity's (5.x) Profiler in namespace UnityEngine: the managed heap in use.
using System;

namespace UnityEngine
{
	public sealed class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}
}

// Stand-in for Unity's WaitForSeconds: a coroutine waits this long in scaled time (frozen at timeScale 0).
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

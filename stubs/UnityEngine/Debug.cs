// Stand-in for Unity's Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object gate = new object();

		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context is dropped here; Unity links the log entry to that object in the Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }

		private static void Write(string level, object message)
		{
			lock (gate) Console.Out.WriteLine(level + (message == null ? "Null" : message.ToString()));
		}
	}
}

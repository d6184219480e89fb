// Stand-in for Unity's SystemInfo: the machine's memory in megabytes (from /proc/meminfo where there is one).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		private static int memory;

		public static int systemMemorySize
		{
			get
			{
				if (memory == 0) memory = ReadMemory();
				return memory;
			}
		}

		private static int ReadMemory()
		{
			try
			{
				foreach (var line in File.ReadAllLines("/proc/meminfo"))
				{
					if (!line.StartsWith("MemTotal:")) continue;
					var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					return (int)(long.Parse(parts[1]) / 1024);
				}
			}
			catch (Exception) { }
			return 2048;
		}
	}
}

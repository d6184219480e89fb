// Stand-in for the UniDeviceInfo plugin: plain, settable device facts (build, name, model, OS version, not rooted).
public static class UniDeviceInfo
{
	public static class DeviceInfo
	{
		public static string BuildVersion = "1";
		public static string DeviceName = "headless";
		public static string DeviceModel = "Headless Host";
		public static string OSVersion = "6.0";
		public static bool Rooted = false;
	}
}

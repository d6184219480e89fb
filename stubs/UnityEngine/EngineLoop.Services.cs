// Stand-in host hooks (no Unity name): input a host or test feeds, the external storage folder.
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		private static string externalStoragePath;

		// Environment.getExternalStorageDirectory(): env UNITY_EXTERNAL_STORAGE_PATH, else a temporary folder.
		public static string ExternalStoragePath
		{
			get
			{
				if (externalStoragePath != null) return externalStoragePath;
				var env = Environment.GetEnvironmentVariable("UNITY_EXTERNAL_STORAGE_PATH");
				return string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-external-storage") : env;
			}
			set { externalStoragePath = value; }
		}

		// Input fed here shows from the next frame: Down/Up for one frame, held in between.
		public static void MouseButtonDown(Vector2 position, int button = 0) { Input.FeedMouse(position, button, true); }
		public static void MouseButtonUp(Vector2 position, int button = 0) { Input.FeedMouse(position, button, false); }
		public static void MoveMouse(Vector2 position) { Input.FeedMouseMove(position); }
		public static void KeyDown(KeyCode key) { Input.FeedKey(key, true); }
		public static void KeyUp(KeyCode key) { Input.FeedKey(key, false); }
		// The touches of the next frame; afterwards Began ones turn Stationary and Ended/Canceled ones go.
		public static void SetTouches(params Touch[] touches) { Input.FeedTouches(touches ?? new Touch[0]); }
		public static void ClearInput() { Input.Clear(); }

		static partial void ResetServices()
		{
			Input.Clear();
			externalStoragePath = null;
		}
	}
}

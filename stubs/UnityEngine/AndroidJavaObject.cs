// Stand-in for Unity's AndroidJavaObject: answers the few Java calls the game makes. Environment.
// getExternalStorageDirectory() gives a java.io.File on EngineLoop.ExternalStoragePath (toString/getPath/
// getAbsolutePath give the folder); UnityPlayer.currentActivity gives an activity object; a static call with no
// result is logged; any other call does nothing and gives the type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;
		private readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args ?? new object[0];
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "java.io.File" && (methodName == "toString" || methodName == "getPath" || methodName == "getAbsolutePath"))
				return (T)(object)(string)this.args[0];
			if (methodName == "toString" && typeof(T) == typeof(string))
				return (T)(object)(className + "@" + GetHashCode().ToString("x"));
			return default(T);
		}

		public void Call(string methodName, params object[] args) { }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "android.os.Environment" && methodName == "getExternalStorageDirectory")
				return (T)(object)new AndroidJavaObject("java.io.File", EngineLoop.ExternalStoragePath);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T Get<T>(string fieldName) { return default(T); }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			return default(T);
		}

		public void Dispose() { }
	}
}

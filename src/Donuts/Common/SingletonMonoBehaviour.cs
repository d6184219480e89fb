using UnityEngine;

namespace Donuts.Common
{
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		// The cache is set here, not in Awake: subclasses declare their own Awake.
		// Cached, else the one placed in the scene, else a new one on its own object.
		public static T Instance {
			get {
				if( instance == null ) {
					instance = FindObjectOfType<T>();
					if( instance == null ) {
						var go = new GameObject( typeof(T).Name );
						DontDestroyOnLoad( go );
						instance = go.AddComponent<T>();
					}
				}
				return instance;
			}
		}
	}
}

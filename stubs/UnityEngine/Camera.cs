// Stand-in for Unity's Camera: an orthographic camera mapping screen points to world points. Camera.main is the
// first camera on an active object; when the scene holds none (no scenes ship), one named "Main Camera" is made at (0, 0, -10),
// sized one world unit per screen pixel (orthographicSize = Screen.height / 2).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				var camera = Object.FindObjectOfType<Camera>();
				if (camera != null) return camera;
				var go = new GameObject("Main Camera");
				Object.DontDestroyOnLoad(go);
				go.transform.position = new Vector3(0f, 0f, -10f);
				var made = go.AddComponent<Camera>();
				made.orthographicSize = Screen.height / 2f;
				return made;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = position.x / Screen.width * 2f - 1f;
			float vy = position.y / Screen.height * 2f - 1f;
			var local = new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}
}

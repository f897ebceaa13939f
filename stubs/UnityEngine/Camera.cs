// Stand-in for UnityEngine.Camera: keeps its settings and maps screen, viewport and world points; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// A camera named Main Camera also counts here, where Unity takes only the
				// MainCamera tag.
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.CompareTag("MainCamera") || c.name == "Main Camera") return c;
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public DepthTextureMode depthTextureMode { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		/// <summary>
		/// Taken from the screen size alone and not settable, where Unity's aspect follows the
		/// camera's viewport rect and can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}
}

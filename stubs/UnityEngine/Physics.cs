// Stand-in for UnityEngine.Physics: nothing is simulated; a ray hits the nearest box collider of the scene that it passes
// through (the box as set, moved and scaled with its object, unturned), on the layers asked for.
namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 centre = box.transform.TransformPoint(box.center), scale = box.transform.lossyScale;
				Vector3 half = new Vector3(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y), Mathf.Abs(box.size.z * scale.z)) * 0.5f;
				float enter = 0f, exit = nearest;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					float o = ray.origin[i] - centre[i], d = ray.direction[i];
					if (Mathf.Abs(d) < 1E-06f)
					{
						if (Mathf.Abs(o) > half[i]) exit = -1f;
						continue;
					}
					float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (enter > exit) continue;
				nearest = enter;
				hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
			}
			return hitInfo.collider != null;
		}
	}
}

// Stand-in for the engine's physics (not the engine itself): only what the game's scripts call.
// A ray is tested against the triangles of the active, enabled mesh colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public static class Physics
	{
		// The nearest hit within maxDistance; triangles count from both sides.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			// Only mesh colliders are tested in this stub. Unity's Physics.Raycast also hits box,
			// sphere, capsule and other collider types.
			foreach (MeshCollider collider in Colliders())
			{
				Transform t = collider.transform;
				Vector3 origin = t.InverseTransformPoint(ray.origin);
				Vector3 direction = t.InverseTransformPoint(ray.origin + ray.direction) - origin;
				Vector3[] v = collider.sharedMesh.vertices;
				int[] tri = collider.sharedMesh.triangles;
				for (int i = 0; i + 2 < tri.Length; i += 3)
				{
					if (!Intersect(origin, direction, v[tri[i]], v[tri[i + 1]], v[tri[i + 2]], out float u))
					{
						continue;
					}
					Vector3 point = t.TransformPoint(origin + direction * u);
					float distance = Vector3.Distance(ray.origin, point);
					if (distance <= maxDistance && (!found || distance < hitInfo.distance))
					{
						Vector3 a = t.TransformPoint(v[tri[i]]);
						hitInfo.point = point;
						hitInfo.distance = distance;
						hitInfo.normal = Vector3.Cross(t.TransformPoint(v[tri[i + 1]]) - a, t.TransformPoint(v[tri[i + 2]]) - a).normalized;
						hitInfo.collider = collider;
						hitInfo.triangleIndex = i / 3;
						found = true;
					}
				}
			}
			return found;
		}

		private static IEnumerable<MeshCollider> Colliders()
		{
			foreach (GameObject root in Host.RootObjects)
			{
				foreach (MeshCollider collider in root.GetComponentsInChildren<MeshCollider>())
				{
					if (collider.enabled && collider.sharedMesh != null)
					{
						yield return collider;
					}
				}
			}
		}

		// Möller-Trumbore: the ray parameter u of the hit, for u >= 0.
		private static bool Intersect(Vector3 origin, Vector3 direction, Vector3 a, Vector3 b, Vector3 c, out float u)
		{
			u = 0;
			Vector3 e1 = b - a;
			Vector3 e2 = c - a;
			Vector3 p = Vector3.Cross(direction, e2);
			float det = Vector3.Dot(e1, p);
			if (Mathf.Abs(det) < 1e-8f)
			{
				return false;
			}
			float inv = 1f / det;
			Vector3 s = origin - a;
			float bu = Vector3.Dot(s, p) * inv;
			if (bu < 0 || bu > 1)
			{
				return false;
			}
			Vector3 q = Vector3.Cross(s, e1);
			float bv = Vector3.Dot(direction, q) * inv;
			if (bv < 0 || bu + bv > 1)
			{
				return false;
			}
			u = Vector3.Dot(e2, q) * inv;
			return u >= 0;
		}
	}
}

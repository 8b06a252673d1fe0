// Stand-in for Unity's physics queries and cameras: raycasts against collider bounds, perspective camera maths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			// The box stays axis-aligned, taking the scale but not the rotation of the transform,
			// so raycasts test this box, unlike Unity, whose bounds enclose the rotated box and
			// whose raycasts hit the box itself.
			get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public override Bounds bounds
		{
			// A capsule is taken as its upright box along Y, so rays clipping its rounded ends hit
			// here, unlike Unity, which tests the capsule's true shape and honours its direction.
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2 * Math.Abs(s.x), Math.Max(height, radius * 2) * Math.Abs(s.y), radius * 2 * Math.Abs(s.z))); }
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true, freezeRotation;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					// As in Unity, a collider that the ray starts inside is not hit.
					if (!c.enabled || c.bounds.Contains(ray.origin) || !c.bounds.IntersectRay(ray, out d) || d > maxDistance) continue;
					// The point lies on the face it came in through.
					Vector3 p = ray.GetPoint(d), n = FaceNormal(c.bounds, p, ray.direction);
					for (int i = 0; i < 3; i++) if (n[i] != 0) p[i] = n[i] > 0 ? c.bounds.max[i] : c.bounds.min[i];
					hits.Add(new RaycastHit { collider = c, distance = d, point = p, normal = n });
				}
			}
			// Hits come sorted nearest first, unlike Unity, which returns RaycastAll hits in no
			// set order.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		// The normal of the box face the ray came in through: the face, among those facing the ray, nearest the hit point.
		static Vector3 FaceNormal(Bounds b, Vector3 p, Vector3 dir)
		{
			Vector3 n = -dir;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (dir[i] > 0 && Math.Abs(p[i] - b.min[i]) < best) { best = Math.Abs(p[i] - b.min[i]); n = Vector3.zero; n[i] = -1; }
				if (dir[i] < 0 && Math.Abs(p[i] - b.max[i]) < best) { best = Math.Abs(p[i] - b.max[i]); n = Vector3.zero; n[i] = 1; }
			}
			return n;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				return EngineHost.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// Half the view's height and width at distance one (perspective) or in world units (orthographic).
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			float h = HalfHeight(local.z), w = h * aspect;
			return new Vector3(0.5f + local.x / (2 * w), 0.5f + local.y / (2 * h), local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * aspect;
			return transform.position + transform.TransformDirection(new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			// The ray starts on the near clip plane, as Unity's does.
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1));
			return new Ray(transform.position + (far - transform.position) * nearClipPlane, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}
}

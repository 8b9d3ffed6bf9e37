// Stand-in for Unity's UnityEngine API (the engine cannot be had here): a top-down Camera, Ray, colliders and Physics.Raycast.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Engine.cameras)
				{
					if (c.destroyed || !c.isActiveAndEnabled) continue;
					if (c.tag == "MainCamera") return c;
					first ??= c;
				}
				// When no camera is tagged MainCamera, this stub falls back to the first active
				// camera, unlike Unity, which returns null.
				return first;
			}
		}

		float pixelsPerUnit(float distance) => Screen.height / (2 * distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2));

		/// <summary>
		/// Projection assumes a camera looking straight down the world y axis and ignores its
		/// rotation, unlike Unity, which projects through the camera's full transform.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float d = c.y - p.y, k = pixelsPerUnit(d);
			return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.z - c.z) * k, d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			float k = pixelsPerUnit(s.z);
			return new Vector3(c.x + (s.x - Screen.width / 2f) / k, c.y - s.z, c.z + (s.y - Screen.height / 2f) / k);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 c = transform.position, ground = ScreenToWorldPoint(new Vector3(s.x, s.y, c.y));
			return new Ray(new Vector3(ground.x, c.y, ground.z), Vector3.down);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		internal Collider collider;
		public Transform transform => collider?.transform;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal Bounds bounds
		{
			get
			{
				Transform t = transform;
				Quaternion q = t.rotation;
				Vector3 e = Vector3.Scale(t.lossyScale, size) * 0.5f, ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
				e = new Vector3(Math.Abs(ax.x * e.x) + Math.Abs(ay.x * e.y) + Math.Abs(az.x * e.z),
					Math.Abs(ax.y * e.x) + Math.Abs(ay.y * e.y) + Math.Abs(az.y * e.z),
					Math.Abs(ax.z * e.x) + Math.Abs(ay.z * e.y) + Math.Abs(az.z * e.z));
				return new Bounds(t.TransformPoint(center), e * 2);
			}
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Motion is applied with no collision checks, unlike Unity's Move, which collides and
		/// slides.
		/// </summary>
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Collision
	{
		internal Collider collider { get; }
		internal Collision(Collider other) { collider = other; }
		public Transform transform => collider.transform;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.PositiveInfinity, bestVolume = 0;
			foreach (BoxCollider c in Engine.colliders)
			{
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				Bounds b = c.bounds;
				if (!enter(ray, b, out float t) || t > best) continue;
				float volume = b.size.x * b.size.y * b.size.z;
				if (t == best && hit.collider != null && volume >= bestVolume) continue;
				best = t;
				bestVolume = volume;
				hit = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
			}
			return hit.collider != null;
		}

		static bool enter(Ray r, Bounds b, out float tMin)
		{
			// Because tMin starts at 0, a ray whose origin is inside a box hits it at distance 0,
			// unlike Unity, which skips colliders that contain the origin; boxes are also tested
			// as world axis-aligned bounds, not as rotated boxes.
			tMin = 0;
			float tMax = float.MaxValue;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < lo[i] || o > hi[i]) return false; continue; }
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tMin) { tMin = t1; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			return true;
		}
	}
}

// A stand-in for the Unity engine (not Unity): Physics2D settings and queries (overlap, linecast, raycast) on axis-aligned shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static Vector2 gravity = new Vector2(0f, -9.81f);
		public static bool raycastsHitTriggers = true;

		static bool Usable(Collider2D c)
		{
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
			Rigidbody2D rb = c.attachedRigidbody;
			return rb == null || rb.simulated;
		}

		// The colliders a query may report, with fresh shapes.
		static List<Collider2D> Candidates(int mask)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!Usable(c) || ((1 << c.gameObject.layer) & mask) == 0) continue;
				if (c.isTrigger && !raycastsHitTriggers) continue;
				c.Refresh();
				list.Add(c);
			}
			return list;
		}

		static Collider2D[] Overlapping(Shape2D s, int mask)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Collider2D c in Candidates(mask))
				if (Shape2D.Touch(s, c.shape, 0f)) hits.Add(c);
			return hits.ToArray();
		}

		/// <summary>
		/// Where several colliders hold the point, this returns the first in candidate order,
		/// whereas Unity returns the one with the lowest z coordinate.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			foreach (Collider2D c in Candidates(layerMask))
				if (c.shape.Contains(point.x, point.y)) return c;
			return null;
		}

		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			int n = 0;
			foreach (Collider2D c in Candidates(layerMask))
			{
				if (n >= results.Length) break;
				if (c.shape.Contains(point.x, point.y)) results[n++] = c;
			}
			return n;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Overlapping(new Shape2D { x = point.x, y = point.y, hx = radius, hy = radius, circle = true }, layerMask);
		}

		/// <summary>
		/// With several colliders in the circle, this returns the first in candidate order, whereas
		/// Unity returns the one with the lowest z coordinate.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
		{
			Shape2D s = new Shape2D
			{
				x = (pointA.x + pointB.x) * 0.5f, y = (pointA.y + pointB.y) * 0.5f,
				hx = Math.Abs(pointA.x - pointB.x) * 0.5f, hy = Math.Abs(pointA.y - pointB.y) * 0.5f
			};
			return Overlapping(s, layerMask);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] all = LinecastAll(start, end, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			float dx = end.x - start.x, dy = end.y - start.y, len = MathF.Sqrt(dx * dx + dy * dy);
			Vector2 dir = len > 0f ? new Vector2(dx / len, dy / len) : new Vector2(0f, 0f);
			return Cast(start, dir, len, layerMask);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 dir = len > 0f ? new Vector2(direction.x / len, direction.y / len) : new Vector2(0f, 0f);
			return Cast(origin, dir, Math.Max(distance, 0f), layerMask);
		}

		// Every collider the segment origin + dir * [0, max] meets, closest first.
		static RaycastHit2D[] Cast(Vector2 o, Vector2 dir, float max, int mask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Candidates(mask))
			{
				float t, nx, ny;
				if (!Hit(c.shape, o, dir, max, out t, out nx, out ny)) continue;
				hits.Add(new RaycastHit2D
				{
					collider = c, point = new Vector2(o.x + dir.x * t, o.y + dir.y * t), normal = new Vector2(nx, ny),
					distance = t
				});
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// Segment against one shape: slab method for boxes, the quadratic for circles; a start inside hits at 0.
		static bool Hit(Shape2D s, Vector2 o, Vector2 d, float max, out float t, out float nx, out float ny)
		{
			t = 0f; nx = -d.x; ny = -d.y;
			if (s.Contains(o.x, o.y)) return true;
			if (s.circle)
			{
				float ox = o.x - s.x, oy = o.y - s.y;
				float b = ox * d.x + oy * d.y, c = ox * ox + oy * oy - s.hx * s.hx, disc = b * b - c;
				if (disc < 0f) return false;
				t = -b - MathF.Sqrt(disc);
				if (t < 0f || t > max || s.hx <= 0f) return false;
				nx = (ox + d.x * t) / s.hx; ny = (oy + d.y * t) / s.hx;
				return true;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int axis = 0; axis < 2; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float lo = axis == 0 ? s.x - s.hx : s.y - s.hy, hi = axis == 0 ? s.x + s.hx : s.y + s.hy;
				if (da == 0f)
				{
					if (oa < lo || oa > hi) return false;
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da, n = -1f;
				if (t1 > t2) { float k = t1; t1 = t2; t2 = k; n = 1f; }
				if (t1 > tmin) { tmin = t1; nx = axis == 0 ? n : 0f; ny = axis == 0 ? 0f : n; }
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0f || tmin > max) return false;
			t = tmin;
			return true;
		}
	}
}

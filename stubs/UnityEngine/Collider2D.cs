// A stand-in for the Unity engine (not Unity): 2D colliders (box, circle, polygon) as axis-aligned shapes (a box turned a quarter turn lies on its side), and PhysicsMaterial2D.
using System;

namespace UnityEngine
{
	// A collider's world shape: centre and half extents (for a circle hx = hy = radius).
	internal struct Shape2D
	{
		public float x, y, hx, hy;
		public bool circle;

		public bool Contains(float px, float py)
		{
			float dx = px - x, dy = py - y;
			if (circle) return dx * dx + dy * dy <= hx * hx;
			return Math.Abs(dx) <= hx && Math.Abs(dy) <= hy;
		}

		// True when the shapes overlap by more than -margin (margin > 0: touching within it; < 0: a real overlap).
		public static bool Touch(Shape2D a, Shape2D b, float margin)
		{
			float dx = a.x - b.x, dy = a.y - b.y;
			if (a.circle && b.circle)
			{
				float r = a.hx + b.hx + margin;
				return r > 0 && dx * dx + dy * dy < r * r;
			}
			if (a.circle || b.circle)
			{
				Shape2D c = a.circle ? a : b, k = a.circle ? b : a;
				float qx = Math.Clamp(c.x, k.x - k.hx, k.x + k.hx), qy = Math.Clamp(c.y, k.y - k.hy, k.y + k.hy);
				if (qx == c.x && qy == c.y) return true;
				float r = c.hx + margin;
				return r > 0 && (c.x - qx) * (c.x - qx) + (c.y - qy) * (c.y - qy) < r * r;
			}
			return Math.Abs(dx) < a.hx + b.hx + margin && Math.Abs(dy) < a.hy + b.hy + margin;
		}
	}

	public class PhysicsMaterial2D : Object
	{
		public float bounciness = 0f;
		public float friction = 0.4f;

		public PhysicsMaterial2D() { }
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

		[NonSerialized] internal Shape2D shape;      // world shape, refreshed by Physics2D
		[NonSerialized] internal Rigidbody2D body;   // attached body during a physics step

		// The shape in local space: centre (with offset) and half size.
		internal abstract void LocalBox(out float cx, out float cy, out float hx, out float hy);

		internal Shape2D Refresh()
		{
			float cx, cy, hx, hy;
			LocalBox(out cx, out cy, out hx, out hy);
			Transform t = transform;
			Vector3 w = t.TransformPoint(new Vector3(cx, cy, 0f));
			Vector3 s = t.lossyScale;
			float ax = Math.Abs(s.x), ay = Math.Abs(s.y);
			shape.x = w.x;
			shape.y = w.y;
			shape.circle = this is CircleCollider2D;
			if (shape.circle) shape.hx = shape.hy = hx * Math.Max(ax, ay);
			else if (Math.Round(t.eulerAngles.z / 90f) % 2 != 0) { shape.hx = hy * ay; shape.hy = hx * ax; }	// a quarter turn (90 or 270 degrees) stands the box on its side
			else { shape.hx = hx * ax; shape.hy = hy * ay; }
			return shape;
		}

		public Bounds bounds
		{
			get
			{
				Shape2D s = Refresh();
				return new Bounds(new Vector3(s.x, s.y, transform.position.z), new Vector3(2f * s.hx, 2f * s.hy, 0f));
			}
		}

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			return Refresh().Contains(point.x, point.y);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		// Unity 4 name of offset.
		public Vector2 center { get { return offset; } set { offset = value; } }

		internal override void LocalBox(out float cx, out float cy, out float hx, out float hy)
		{
			cx = offset.x; cy = offset.y; hx = Math.Abs(size.x) * 0.5f; hy = Math.Abs(size.y) * 0.5f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override void LocalBox(out float cx, out float cy, out float hx, out float hy)
		{
			cx = offset.x; cy = offset.y; hx = hy = Math.Abs(radius);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		// Local points of the outline; none: a unit box.
		public Vector2[] points;

		internal override void LocalBox(out float cx, out float cy, out float hx, out float hy)
		{
			if (points == null || points.Length == 0)
			{
				cx = offset.x; cy = offset.y; hx = hy = 0.5f;
				return;
			}
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2 p in points)
			{
				x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y);
				x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
			}
			cx = offset.x + (x0 + x1) * 0.5f; cy = offset.y + (y0 + y1) * 0.5f;
			hx = (x1 - x0) * 0.5f; hy = (y1 - y0) * 0.5f;
		}
	}
}

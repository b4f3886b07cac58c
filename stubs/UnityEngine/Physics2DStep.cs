// A stand-in for the Unity engine (not Unity): the Physics2D fixed step (motion, push-out, collision and trigger messages) and IgnoreCollision.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Physics2D
	{
		const float ContactMargin = 0.01f;   // touching within this counts as a contact
		const float Slop = 0.00001f;         // overlaps below this are not pushed out

		struct Pair : IEquatable<Pair>
		{
			public Collider2D a, b;
			public Pair(Collider2D x, Collider2D y)
			{
				bool swap = RuntimeHelpers.GetHashCode(x) > RuntimeHelpers.GetHashCode(y);
				a = swap ? y : x; b = swap ? x : y;
			}
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
			public override bool Equals(object o) { return o is Pair p && Equals(p); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) * 31 + RuntimeHelpers.GetHashCode(b); }
		}

		class Contact
		{
			public Collider2D a, b;
			public Rigidbody2D ra, rb;
			public bool trigger;
			public Vector2 point, normal;   // normal points from b towards a
		}

		static readonly HashSet<Pair> ignored = new HashSet<Pair>();
		static readonly bool[,] ignoredLayers = new bool[32, 32];   // the project's layer collision matrix
		static Dictionary<Pair, Contact> contacts = new Dictionary<Pair, Contact>();
		static int stepCount;

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			if (ignore) ignored.Add(new Pair(collider1, collider2));
			else ignored.Remove(new Pair(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignoredLayers[layer1, layer2] = ignoredLayers[layer2, layer1] = ignore;
		}

		static bool Ignored(Pair pair, Collider2D a, Collider2D b)
		{
			return ignoredLayers[a.gameObject.layer, b.gameObject.layer] || ignored.Contains(pair);
		}

		internal static void Reset()
		{
			ignored.Clear();
			Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			contacts = new Dictionary<Pair, Contact>();
			gravity = new Vector2(0f, -9.81f);
			raycastsHitTriggers = true;
		}

		internal static void Simulate(float dt)
		{
			stepCount++;
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
				if (rb != null && rb.simulated) rb.Integrate(dt, gravity);

			// Colliders on bodies first (the first nb), then the static ones.
			List<Collider2D> all = new List<Collider2D>(), statics = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				Rigidbody2D rb = c.attachedRigidbody;
				if (rb != null && !rb.simulated) continue;
				c.body = rb;
				c.Refresh();
				if (rb == null) { statics.Add(c); continue; }
				if (rb.step != stepCount) { rb.step = stepCount; rb.colliders.Clear(); }
				rb.colliders.Add(c);
				all.Add(c);
			}
			int nb = all.Count;
			all.AddRange(statics);
			Resolve(all, nb);
			Report(all, nb);
		}

		/// <summary>
		/// Overlaps here are measured as axis-aligned boxes from centre and half extents. Unity's
		/// 2D physics also handles rotated boxes, circles and polygons.
		/// </summary>
		static float Area(Shape2D s, Shape2D o)
		{
			float ox = s.hx + o.hx - Math.Abs(s.x - o.x), oy = s.hy + o.hy - Math.Abs(s.y - o.y);
			return Math.Max(ox, 0f) * Math.Max(oy, 0f);
		}

		// Dynamic bodies' solid colliders are pushed out of the solid colliders they overlap, biggest overlap first,
		// a few passes so that stacked bodies settle.
		static void Resolve(List<Collider2D> all, int nb)
		{
			List<Collider2D> pairs = new List<Collider2D>();   // a, b, a, b, ...
			List<KeyValuePair<float, Collider2D>> found = new List<KeyValuePair<float, Collider2D>>();
			for (int i = 0; i < nb; i++)
			{
				Collider2D a = all[i];
				if (a.isTrigger || !a.body.Dynamic) continue;
				found.Clear();
				for (int j = 0; j < all.Count; j++)
				{
					Collider2D b = all[j];
					if (j == i || b.isTrigger || b.body == a.body) continue;
					if (j < i && b.body.Dynamic) continue;   // already paired from b's side
					if (Ignored(new Pair(a, b), a, b) || !Shape2D.Touch(a.shape, b.shape, -Slop)) continue;
					found.Add(new KeyValuePair<float, Collider2D>(Area(a.shape, b.shape), b));
				}
				found.Sort((p, q) => q.Key.CompareTo(p.Key));
				foreach (KeyValuePair<float, Collider2D> f in found) { pairs.Add(a); pairs.Add(f.Value); }
			}
			// A fixed four push-out passes run here. Unity reads the count from
			// Physics2D.positionIterations, which is 3 by default, and runs a separate velocity
			// solver.
			for (int pass = 0; pass < 4; pass++)
			{
				bool moved = false;
				for (int k = 0; k < pairs.Count; k += 2)
					if (Shape2D.Touch(pairs[k].shape, pairs[k + 1].shape, -Slop)) { Separate(pairs[k], pairs[k + 1]); moved = true; }
				if (!moved) break;
			}
		}

		static float Bounce(Collider2D c) { return c.sharedMaterial != null ? c.sharedMaterial.bounciness : 0f; }
		static float Friction(Collider2D c) { return c.sharedMaterial != null ? c.sharedMaterial.friction : 0.4f; }

		// Push a's body out of b along the axis of least penetration; the velocity into b is removed (or bounced), with friction.
		static void Separate(Collider2D a, Collider2D b)
		{
			Shape2D s = a.shape, o = b.shape;
			float dx = s.x - o.x, dy = s.y - o.y;
			float ox = s.hx + o.hx - Math.Abs(dx), oy = s.hy + o.hy - Math.Abs(dy);
			float nx = 0f, ny = 0f, depth;
			if (ox < oy) { nx = dx < 0f ? -1f : 1f; depth = ox; }
			else { ny = dy < 0f ? -1f : 1f; depth = oy; }

			Rigidbody2D ra = a.body, rb = b.body;
			bool bDyn = rb != null && rb.Dynamic;
			float ia = 1f / ra.Mass, ib = bDyn ? 1f / rb.Mass : 0f, share = ia / (ia + ib);
			ra.Shift(nx * depth * share, ny * depth * share);
			if (bDyn) rb.Shift(-nx * depth * (1f - share), -ny * depth * (1f - share));

			Vector2 va = ra.velocity, vb = rb != null ? rb.velocity : new Vector2(0f, 0f);
			float rx = va.x - vb.x, ry = va.y - vb.y, vn = rx * nx + ry * ny;
			if (vn >= 0f) return;
			float e = -vn > 1f ? Math.Max(Bounce(a), Bounce(b)) : 0f;
			float j = -(1f + e) * vn / (ia + ib);
			float tx = -ny, ty = nx, vt = rx * tx + ry * ty;
			float mu = MathF.Sqrt(Friction(a) * Friction(b));
			float jt = -Math.Sign(vt) * Math.Min(Math.Abs(vt) / (ia + ib), mu * j);
			float px = nx * j + tx * jt, py = ny * j + ty * jt;
			ra.SetVelocity(va.x + px * ia, va.y + py * ia);
			if (bDyn) rb.SetVelocity(vb.x - px * ib, vb.y - py * ib);
		}

		// Finds this step's touching pairs and sends Enter/Stay/Exit messages against the last step's.
		static void Report(List<Collider2D> all, int nb)
		{
			Dictionary<Pair, Contact> now = new Dictionary<Pair, Contact>();
			for (int i = 0; i < nb; i++)
			{
				Collider2D a = all[i];
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D b = all[j];
					if (b.body == a.body) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !a.body.Dynamic && (b.body == null || !b.body.Dynamic)) continue;
					if (!Shape2D.Touch(a.shape, b.shape, trigger ? 0f : ContactMargin)) continue;
					Pair key = new Pair(a, b);
					if (Ignored(key, a, b)) continue;
					now[key] = MakeContact(a, b, trigger);
				}
			}
			Dictionary<Pair, Contact> before = contacts;
			contacts = now;

			List<KeyValuePair<Contact, string>> messages = new List<KeyValuePair<Contact, string>>();
			foreach (KeyValuePair<Pair, Contact> kv in now)
				messages.Add(new KeyValuePair<Contact, string>(kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter"));
			foreach (KeyValuePair<Pair, Contact> kv in before)
				if (!now.ContainsKey(kv.Key) && kv.Value.a != null && kv.Value.b != null)
					messages.Add(new KeyValuePair<Contact, string>(kv.Value, "Exit"));
			foreach (KeyValuePair<Contact, string> m in messages)
			{
				Contact c = m.Key;
				string name = (c.trigger ? "OnTrigger" : "OnCollision") + m.Value + "2D";
				Send(c, c.a, c.ra, c.b, c.rb, 1f, name);
				Send(c, c.b, c.rb, c.a, c.ra, -1f, name);
			}
		}

		static Contact MakeContact(Collider2D a, Collider2D b, bool trigger)
		{
			Shape2D s = a.shape, o = b.shape;
			float dx = s.x - o.x, dy = s.y - o.y;
			float ox = s.hx + o.hx - Math.Abs(dx), oy = s.hy + o.hy - Math.Abs(dy);
			Vector2 normal = ox < oy ? new Vector2(dx < 0f ? -1f : 1f, 0f) : new Vector2(0f, dy < 0f ? -1f : 1f);
			float px = (Math.Max(s.x - s.hx, o.x - o.hx) + Math.Min(s.x + s.hx, o.x + o.hx)) * 0.5f;
			float py = (Math.Max(s.y - s.hy, o.y - o.hy) + Math.Min(s.y + s.hy, o.y + o.hy)) * 0.5f;
			// Each contact carries one point at the centre of the boxes' overlap, while Unity can
			// report up to two points for a touching pair.
			return new Contact { a = a, b = b, ra = a.body, rb = b.body, trigger = trigger, point = new Vector2(px, py), normal = normal };
		}

		// One side's message, to the collider's GameObject and to its body's when that is another one.
		static void Send(Contact c, Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, float sign, string name)
		{
			if (self == null) return;
			object arg = other;
			if (!c.trigger)
			{
				ContactPoint2D point = new ContactPoint2D
				{
					point = c.point, normal = new Vector2(c.normal.x * sign, c.normal.y * sign), collider = other, otherCollider = self
				};
				arg = new Collision2D
				{
					collider = other, otherCollider = self, rigidbody = otherBody, contacts = new ContactPoint2D[] { point }
				};
			}
			GameObject go = self.gameObject;
			go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			if (selfBody != null && selfBody.gameObject != go) selfBody.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// A stand-in for the Unity engine (not Unity): Rigidbody2D (velocity, gravity, forces, mass) and ForceMode2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool fixedAngle;
		public bool simulated = true;

		[NonSerialized] Vector2 v;
		[NonSerialized] float w;
		[NonSerialized] float inertiaSet = -1f;
		[NonSerialized] bool sleeping;
		[NonSerialized] internal Vector2 force;
		[NonSerialized] internal float torque;
		[NonSerialized] internal List<Collider2D> colliders = new List<Collider2D>(); // this step's attached colliders
		[NonSerialized] internal int step;

		public Vector2 velocity { get { return v; } set { v = value; sleeping = false; } }
		public float angularVelocity { get { return w; } set { w = value; sleeping = false; } }

		public Vector2 position
		{
			get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
			set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}

		// Set by the game, else worked out from the first collider as a solid box.
		public float inertia
		{
			get
			{
				if (inertiaSet >= 0f) return inertiaSet;
				Collider2D c = GetComponent<Collider2D>();
				if (c == null) return Mass * 0.1f;
				Shape2D s = c.Refresh();
				float i = Mass * (s.hx * s.hx + s.hy * s.hy) / 3f;
				return i > 0f ? i : Mass * 0.1f;
			}
			set { inertiaSet = value; }
		}

		internal float Mass { get { return Math.Max(mass, 0.0001f); } }
		internal bool Dynamic { get { return !isKinematic; } }

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			sleeping = false;
			if (mode == ForceMode2D.Impulse) v = new Vector2(v.x + f.x / Mass, v.y + f.y / Mass);
			else force = new Vector2(force.x + f.x, force.y + f.y);
		}

		public void AddForceAtPosition(Vector2 f, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			// The position is ignored, so no torque arises; Unity also turns the body by the
			// torque that the offset from the centre of mass produces.
			AddForce(f, mode);
		}

		public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
		{
			sleeping = false;
			if (mode == ForceMode2D.Impulse) w += t / Math.Max(inertia, 0.0001f) * (180f / MathF.PI);
			else torque += t;
		}

		/// <summary>
		/// Only Sleep sets this flag true here; unlike Unity, a body at rest never falls asleep on
		/// its own.
		/// </summary>
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; v = new Vector2(0f, 0f); w = 0f; }

		// One fixed step of motion: kinematic bodies follow their velocity, dynamic ones also gravity, forces and drag.
		internal void Integrate(float dt, Vector2 gravity)
		{
			if (Dynamic)
			{
				float m = Mass;
				v = new Vector2(v.x + (gravity.x * gravityScale + force.x / m) * dt, v.y + (gravity.y * gravityScale + force.y / m) * dt);
				float k = 1f / (1f + dt * drag);
				v = new Vector2(v.x * k, v.y * k);
				if (torque != 0f) w += torque / Math.Max(inertia, 0.0001f) * (180f / MathF.PI) * dt;
				w *= 1f / (1f + dt * angularDrag);
			}
			force = new Vector2(0f, 0f);
			torque = 0f;
			if (fixedAngle) w = 0f;
			if (v.x != 0f || v.y != 0f)
			{
				Vector3 p = transform.position;
				transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
			}
			if (w != 0f) rotation = rotation + w * dt;
		}

		// Moves the body (and its colliders' shapes) by (dx, dy), as the push-out does.
		internal void Shift(float dx, float dy)
		{
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + dx, p.y + dy, p.z);
			foreach (Collider2D c in colliders) { c.shape.x += dx; c.shape.y += dy; }
		}

		internal void SetVelocity(float x, float y) { v = new Vector2(x, y); }
	}
}

// A stand-in for the Unity engine (not Unity): Camera (orthographic view at its transform, screen and viewport mapping).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		internal static readonly List<Camera> cameras = new List<Camera>();

		public float orthographicSize = 5f;
		public float depth;

		public Camera() { cameras.Add(this); }

		static bool Usable(Camera c) { return !c.destroyed && c.go != null && c.enabled && c.go.activeInHierarchy; }

		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras) if (Usable(c) && c.go.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				return cameras.FindAll(Usable).ToArray();
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		internal Bounds ViewBounds()
		{
			return new Bounds(transform.position, new Vector3(orthographicSize * 2f * aspect, orthographicSize * 2f, 0f));
		}

		/// <summary>
		/// This maps points as an orthographic camera with no rotation, whatever the transform's
		/// rotation is; Unity also applies the camera's rotation and, unless the camera is
		/// orthographic, a perspective projection.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (orthographicSize * 2f * aspect) + 0.5f, (p.y - c.y) / (orthographicSize * 2f) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * orthographicSize * 2f * aspect, c.y + (v.y - 0.5f) * orthographicSize * 2f, c.z + v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		}
	}
}

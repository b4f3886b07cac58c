// A stand-in for the Unity engine (not Unity): Input, keys, buttons, axes and touches fed by the host through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly HashSet<string> s_buttons = new HashSet<string>(), s_buttonsDown = new HashSet<string>(), s_buttonsUp = new HashSet<string>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static Vector3 s_mouse;
		static readonly List<Touch> s_touches = new List<Touch>();

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// A button name the host never set reads false here. Unity throws an ArgumentException for
		/// a button not set up in the Input Manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return s_buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return s_buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return s_buttonsUp.Contains(buttonName); }

		/// <summary>
		/// An unset axis gives 0 here, where Unity throws for an axis not set up. The value comes
		/// back exactly as the host last set it, with no smoothing.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			if (s_axes.TryGetValue(axisName, out v)) return v;
			return 0f;
		}

		/// <summary>
		/// This is identical to GetAxis. In Unity, GetAxis is smoothed and only GetAxisRaw gives
		/// the unsmoothed value.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool anyKey { get { return s_held.Count > 0 || s_buttons.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0 || s_buttonsDown.Count > 0; } }
		public static Vector3 mousePosition { get { return s_mouse; } }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static string[] GetJoystickNames() { return new string[0]; }

		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) { if (s_held.Add(key)) s_down.Add(key); }
			else if (s_held.Remove(key)) s_up.Add(key);
		}

		internal static void SetButton(string name, bool held)
		{
			if (held) { if (s_buttons.Add(name)) s_buttonsDown.Add(name); }
			else if (s_buttons.Remove(name)) s_buttonsUp.Add(name);
		}

		internal static void SetAxis(string name, float value) { s_axes[name] = value; }
		internal static void SetMousePosition(Vector3 position) { s_mouse = position; }

		// A finger put down at a screen point (Began) or moved there (Moved); a finger left in place is Stationary the
		// next frame, a lifted one Ended for one frame. The first finger down holds mouse button 0 at its position, as
		// Unity simulates the mouse with touches.
		internal static void SetTouch(int fingerId, Vector2 position)
		{
			int i = s_touches.FindIndex(t => t.fingerId == fingerId);
			if (i < 0)
			{
				if (s_touches.TrueForAll(t => t.phase == TouchPhase.Ended)) SetKey(KeyCode.Mouse0, true);
				s_touches.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
			}
			else
			{
				Touch t = s_touches[i];
				if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
				t.position = position;
				s_touches[i] = t;
			}
			s_mouse = position;
		}

		internal static void LiftTouch(int fingerId)
		{
			int i = s_touches.FindIndex(t => t.fingerId == fingerId);
			if (i < 0) return;
			Touch touch = s_touches[i];
			touch.phase = TouchPhase.Ended;
			s_touches[i] = touch;
			if (s_touches.TrueForAll(t => t.phase == TouchPhase.Ended)) SetKey(KeyCode.Mouse0, false);
		}

		internal static void EndFrame()
		{
			s_down.Clear(); s_up.Clear(); s_buttonsDown.Clear(); s_buttonsUp.Clear();
			s_touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < s_touches.Count; i++)
			{
				Touch t = s_touches[i];
				t.phase = TouchPhase.Stationary;
				s_touches[i] = t;
			}
		}

		internal static void Reset()
		{
			s_held.Clear(); s_buttons.Clear(); s_axes.Clear(); EndFrame();
			s_mouse = Vector3.zero; s_touches.Clear();
		}
	}
}

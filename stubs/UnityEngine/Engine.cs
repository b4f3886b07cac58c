// A stand-in for the Unity engine (not Unity): Engine, the host hooks (scenes, frames, input) and the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static object pendingLoad;
		// While a scene is built, its objects wait: as in Unity, every object of the scene exists before any Awake runs.
		static bool building;
		static long invokeSeq;

		class Invocation { public MonoBehaviour target; public string name; public double due; public long seq; }

		public static bool QuitRequested { get; private set; }
		public static string CurrentScene { get; private set; }
		internal static int CurrentSceneIndex { get; private set; } = -1;

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes.RemoveAll(s => s.index == index || s.name == name);
			scenes.Add((index, name, build));
		}
		public static void LoadScene(int index) { Load(scenes.FindIndex(s => s.index == index), index.ToString()); }
		public static void LoadScene(string name) { Load(scenes.FindIndex(s => s.name == name), name); }
		static void Load(int i, string what)
		{
			if (i < 0) throw new ArgumentException("Scene '" + what + "' is not registered.");
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tf.m_Parent == null && !g.keepOnLoad) DestroyNow(g);
			Sweep();
			Time.levelTime = 0;
			CurrentScene = scenes[i].name;
			CurrentSceneIndex = scenes[i].index;
			building = true;
			try { scenes[i].build?.Invoke(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray()) RefreshComponent(c);
		}

		internal static void RequestLoad(int index) { pendingLoad = index; }
		internal static void RequestLoad(string name) { pendingLoad = name; }
		internal static void RequestQuit() { QuitRequested = true; }

		public static void Press(KeyCode key) { Input.SetKey(key, true); }
		public static void Release(KeyCode key) { Input.SetKey(key, false); }
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
		public static void SetButton(string name, bool held) { Input.SetButton(name, held); }
		// A finger put down at a screen point in pixels (from the bottom left), or moved there; lifted.
		public static void Touch(int fingerId, Vector2 position) { Input.SetTouch(fingerId, position); }
		public static void Lift(int fingerId) { Input.LiftTouch(fingerId); }

		// The build's platform, as Application.platform reports it: a Linux player, or another build the host picks.
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); destroys.Clear(); invokes.Clear();
			Camera.cameras.Clear();
			pendingLoad = null; building = false; QuitRequested = false; CurrentScene = null; CurrentSceneIndex = -1;
			Platform = RuntimePlatform.LinuxPlayer;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Screen.Reset();
			Physics2D.Reset();
		}

		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-6)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				try
				{
					RunAll("FixedUpdate");
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				finally { Time.inFixed = false; }
			}
			RunAll("Update");
			RunInvokes();
			RunAll("LateUpdate");
			UpdateVisibility();
			RunDestroys();
			if (pendingLoad != null)
			{
				object load = pendingLoad;
				pendingLoad = null;
				int i = load is int n ? scenes.FindIndex(s => s.index == n) : scenes.FindIndex(s => s.name == (string)load);
				if (i < 0) Console.Error.WriteLine("Level '" + load + "' couldn't be loaded because it is not registered.");
				else Load(i, load.ToString());
			}
			Sweep();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
			}
			return list;
		}

		static void RunAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.live && !mb.destroyed) Call(mb, message);
		}

		static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			Bounds view = cam != null ? cam.ViewBounds() : default(Bounds);
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (g.destroyed) continue;
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Renderer r) || r.destroyed) continue;
					// A renderer counts as visible here only when its bounds overlap Camera.main's
					// view rectangle, and with no main camera nothing is visible; Unity counts a
					// renderer visible when any camera renders it.
					bool vis = cam != null && active && r.enabled && Overlap(r.bounds, view);
					if (vis == r.isVisible) continue;
					r.isVisible = vis;
					if (active) Send(g, vis ? "OnBecameVisible" : "OnBecameInvisible", null, false, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y;
		}

		// Objects, activation and destruction

		internal static void RefreshTree(GameObject g)
		{
			if (g == null) return;
			foreach (Component c in g.components.ToArray()) RefreshComponent(c);
			foreach (Transform child in g.tf.m_Children.ToArray()) RefreshTree(child.go);
		}

		internal static void RefreshComponent(Component c)
		{
			if (building || c.destroyed || c.go == null) return;
			if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; c.EngineAwake(); }
			bool want = !c.destroyed && c.EngineEnabled && c.go.activeInHierarchy;
			if (want && !c.live) { c.live = true; c.EngineEnable(); }
			else if (!want && c.live) { c.live = false; c.EngineDisable(); }
		}

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.time + (double)t)); }

		static void RunDestroys()
		{
			while (true)
			{
				int i = destroys.FindIndex(d => d.due <= Time.time + 1e-6);
				if (i < 0) return;
				Object o = destroys[i].obj;
				destroys.RemoveAt(i);
				if (!o.destroyed) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject g) DestroyTree(g);
			else if (o is Transform) Console.Error.WriteLine("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				if (c.live) { c.live = false; c.EngineDisable(); }
				if (c.awoken) c.EngineDestroy();
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject root)
		{
			if (root.destroyed) return;
			List<GameObject> all = new List<GameObject>();
			Subtree(root, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c.live) { c.live = false; c.EngineDisable(); }
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					if (c.awoken) c.EngineDestroy();
					c.destroyed = true;
				}
			foreach (GameObject g in all) g.destroyed = true;
			root.tf.Link(null);
		}
		static void Subtree(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform c in g.tf.m_Children) Subtree(c.go, all);
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			invokes.RemoveAll(v => v.target.destroyed);
			destroys.RemoveAll(d => d.obj.destroyed);
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> list = new List<Object>();
			bool wantGo = type.IsAssignableFrom(typeof(GameObject));
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (wantGo) list.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		internal static GameObject FindByPath(string path)
		{
			bool absolute = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.tf;
				int k = parts.Length - 2;
				for (; k >= 0; k--)
				{
					t = t.m_Parent;
					if (t == null || t.go.name != parts[k]) break;
				}
				if (k < 0 && (!absolute || t == null || t.m_Parent == null)) return g;
			}
			return null;
		}

		// Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float t)
		{
			invokes.Add(new Invocation { target = mb, name = name, due = Time.time + (double)t, seq = invokeSeq++ });
		}
		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(v => v.target == (object)mb && (name == null || v.name == name));
		}
		internal static bool HasInvoke(MonoBehaviour mb, string name)
		{
			return invokes.Exists(v => v.target == (object)mb && (name == null || v.name == name));
		}
		static void RunInvokes()
		{
			double now = Time.time + 1e-6;
			List<Invocation> due = invokes.FindAll(v => v.due <= now);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (Invocation v in due)
			{
				if (!invokes.Contains(v)) continue;
				if (v.target.destroyed) { invokes.Remove(v); continue; }
				if (!v.target.go.activeInHierarchy) continue;
				invokes.Remove(v);
				Call(v.target, v.name);
			}
		}

		// Messages

		internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (g == null || !g.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Call(mb, name, arg, hasArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
		}
		internal static void Broadcast(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (g == null || !g.activeInHierarchy) return;
			List<GameObject> all = new List<GameObject>();
			Subtree(g, all);
			foreach (GameObject x in all) Send(x, name, arg, hasArg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Call(MonoBehaviour mb, string name) { Messages.Call(mb, name, null, false); }
	}
}

// A stand-in for the Unity engine (not Unity): Component, Behaviour and MonoBehaviour (Invoke on scaled time).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, live;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tf; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal virtual bool EngineEnabled { get { return true; } }
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }

		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }

		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Renderer renderer { get { return go.renderer; } }
		public NetworkView networkView { get { return go.networkView; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; if (go != null) Engine.RefreshComponent(this); }
		}
		public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
		internal override bool EngineEnabled { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		internal override void EngineAwake() { Engine.Call(this, "Awake"); }
		internal override void EngineEnable() { Engine.Call(this, "OnEnable"); }
		internal override void EngineDisable() { Engine.Call(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.Call(this, "OnDestroy"); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.HasInvoke(this, methodName); }
	}
}

// A stand-in for the Unity engine (not Unity): ParticleSystem; it counts what it emits and draws nothing.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public bool playOnAwake = true;
		[NonSerialized] int count;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }

		public void Emit(int count) { if (count > 0) this.count += count; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => p.playing = true); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Each(withChildren, p => p.playing = false); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { Each(withChildren, p => p.count = 0); }

		void Each(bool withChildren, Action<ParticleSystem> act)
		{
			if (!withChildren || go == null) { act(this); return; }
			foreach (ParticleSystem p in go.GetComponentsInChildren<ParticleSystem>(true)) act(p);
		}

		internal override void EngineEnable() { if (playOnAwake) Play(false); }
		internal override void EngineDisable() { playing = false; count = 0; }
	}
}

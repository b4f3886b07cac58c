// A stand-in for the Unity engine (not Unity): ParticleSystem; it counts what it emits and draws nothing.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		[NonSerialized] int count;
		[NonSerialized] bool playing, paused;

		public int particleCount { get { return count; } }
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing && !paused; } }

		public void Emit(int count) { if (count > 0) this.count += count; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => { p.playing = true; p.paused = false; }); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Each(withChildren, p => { p.playing = false; p.paused = false; }); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { Each(withChildren, p => { if (p.playing) { p.playing = false; p.paused = true; } }); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { Each(withChildren, p => p.count = 0); }

		void Each(bool withChildren, Action<ParticleSystem> act)
		{
			if (!withChildren || go == null) { act(this); return; }
			foreach (ParticleSystem p in go.GetComponentsInChildren<ParticleSystem>(true)) act(p);
		}

		internal override void EngineEnable() { if (playOnAwake) Play(false); }
		internal override void EngineDisable() { playing = paused = false; count = 0; }
	}
}

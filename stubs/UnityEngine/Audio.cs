// A stand-in for the Unity engine (not Unity): AudioSource and AudioClip; silent, but playing lasts the clip's length in game time.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt;

		float Length { get { return clip == null ? 0f : pitch == 0f ? float.PositiveInfinity : clip.length / Math.Abs(pitch); } }

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < Length); } }

		public void Play()
		{
			if (clip == null || !isActiveAndEnabled) { playing = false; return; }
			playing = true;
			startedAt = Time.time;
		}
		public void Stop() { playing = false; }
		/// <summary>
		/// PlayOneShot does nothing in this stub and leaves isPlaying as it was, unlike Unity,
		/// which plays the given clip once at the given volume scale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Destroy(g, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}

		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { Stop(); }
	}
}

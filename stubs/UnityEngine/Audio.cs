// Stand-in for Unity's audio: a source plays its clip for the clip's length, then stops unless it
// loops. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_Length;
		public float length { get { return m_Length; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioSettings
	{
		/// <summary>
		/// This stub follows unscaled game time; in Unity, dspTime is the audio system's own clock,
		/// counted from the samples it has processed.
		/// </summary>
		public static double dspTime { get { return Time.unscaledTimeDouble; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		double position, scheduledAt = -1;
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused && scheduledAt < 0; } }
		public float time { get { return (float)position; } }

		public void Play() { position = 0; playing = clip != null; paused = false; scheduledAt = -1; }
		public void PlayScheduled(double dspTime) { Play(); if (playing && dspTime > AudioSettings.dspTime) scheduledAt = dspTime; }
		public void Stop() { playing = false; paused = false; position = 0; scheduledAt = -1; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }

		internal static void StepAll(float dt)
		{
			foreach (Behaviour b in Engine.behaviours.ToArray())
			{
				if (!(b is AudioSource s) || !s.playing || s.paused) continue;
				if (s.scheduledAt >= 0)
				{
					if (AudioSettings.dspTime < s.scheduledAt) continue;
					s.scheduledAt = -1;
				}
				s.position += dt;
				if (s.clip == null || s.position < s.clip.length) continue;
				if (s.loop) s.position %= s.clip.length > 0 ? s.clip.length : 1;
				else s.Stop();
			}
		}
	}
}

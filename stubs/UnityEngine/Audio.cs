// Stand-in for the Unity engine: audio clips, sources and listeners; settings are kept, nothing is played.
using System;
using UnityEngine.Audio;

namespace UnityEngine {
	public enum AudioType {
		UNKNOWN = 0,
		OGGVORBIS = 14,
		WAV = 20,
		MPEG = 13
	}

	public enum AudioRolloffMode {
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	public enum AudioSourceCurveType {
		CustomRolloff = 0,
		SpatialBlend = 1,
		ReverbZoneMix = 2,
		Spread = 3
	}

	public sealed class AudioClip : Object {
		// length in seconds
		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour {
		AnimationCurve m_CustomRolloff;
		bool m_Playing;

		public AudioClip clip { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public float spatialBlend { get; set; }
		public float spread { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }

		// Nothing is heard: a source plays until stopped only if its clip loops, else it ends at once.
		public bool isPlaying { get { return m_Playing && clip != null && loop && isActiveAndEnabled; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }

		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) {
			if (type == AudioSourceCurveType.CustomRolloff) m_CustomRolloff = curve;
		}
	}

	public sealed class AudioListener : Behaviour {
	}
}

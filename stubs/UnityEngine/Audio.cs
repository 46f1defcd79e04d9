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

		// A clip with the length the file's header gives (WAV: data size over byte rate; Ogg Vorbis:
		// the last page's sample position over the sample rate).
		internal static AudioClip FromFileData(byte[] data, AudioType type) {
			var clip = new AudioClip();
			try {
				if (type == AudioType.WAV) clip.length = WavLength(data);
				else if (type == AudioType.OGGVORBIS) clip.length = OggLength(data);
			} catch (IndexOutOfRangeException) {
				clip.length = 0f;
			}
			return clip;
		}

		static float WavLength(byte[] d) {
			if (d.Length < 12 || d[0] != 'R' || d[1] != 'I' || d[2] != 'F' || d[3] != 'F') return 0f;
			int byteRate = 0;
			int pos = 12;
			while (pos + 8 <= d.Length) {
				string id = System.Text.Encoding.ASCII.GetString(d, pos, 4);
				int size = BitConverter.ToInt32(d, pos + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(d, pos + 16);
				else if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
				pos += 8 + size + (size & 1);
			}
			return 0f;
		}

		static float OggLength(byte[] d) {
			// sample rate: the Vorbis identification header in the first page
			int rate = 0;
			for (int i = 0; i + 16 < d.Length && i < 512; i++)
				if (d[i] == 1 && d[i + 1] == 'v' && d[i + 2] == 'o' && d[i + 3] == 'r' && d[i + 4] == 'b' && d[i + 5] == 'i' && d[i + 6] == 's') {
					rate = BitConverter.ToInt32(d, i + 12);
					break;
				}
			if (rate <= 0) return 0f;
			// total samples: the granule position of the last "OggS" page
			for (int i = d.Length - 14; i >= 0; i--)
				if (d[i] == 'O' && d[i + 1] == 'g' && d[i + 2] == 'g' && d[i + 3] == 'S') {
					long granule = BitConverter.ToInt64(d, i + 6);
					return granule > 0 ? (float)granule / rate : 0f;
				}
			return 0f;
		}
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

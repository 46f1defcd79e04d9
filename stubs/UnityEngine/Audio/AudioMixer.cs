// Stand-in for the Unity engine: AudioMixer and AudioMixerGroup (UnityEngine.Audio); exposed parameters are kept, nothing is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
		readonly Dictionary<string, AudioMixerGroup> m_Groups = new Dictionary<string, AudioMixerGroup>();

		public bool SetFloat(string name, float value) {
			m_Parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) {
			return m_Parameters.TryGetValue(name, out value);
		}

		// No mixer asset is loaded here: a group of the asked name is made on first request.
		public AudioMixerGroup[] FindMatchingGroups(string subPath) {
			AudioMixerGroup group;
			if (!m_Groups.TryGetValue(subPath, out group)) {
				group = new AudioMixerGroup { name = subPath, audioMixer = this };
				m_Groups[subPath] = group;
			}
			return new[] { group };
		}
	}

	public class AudioMixerGroup : Object {
		public AudioMixer audioMixer { get; internal set; }
	}
}

/*
 * Limits how often each audio clip may play across all devices.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Buildings
{
	public class DeviceSoundManager : LazyManager<DeviceSoundManager>
	{
		private readonly Dictionary<AudioClip, float> _audioClipToTime = new Dictionary<AudioClip, float>();


		public bool TryPlay(AudioClip audioClip)
		{
			// A clip seen for the first time reads 0 here; a successful play then blocks it for 30
			// s.
			_audioClipToTime.TryGetValue(audioClip, out var nextTime);
			if (Time.time > nextTime)
			{
				_audioClipToTime[audioClip] = Time.time + 30f;
				return true;
			}
			return false;
		}
	}
}

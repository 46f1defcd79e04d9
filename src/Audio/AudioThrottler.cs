using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Audio
{
    /// <summary>
    /// Spaces out sounds of one throttler channel (see SoundThrottlerChannel, e.g. horns) across
    /// the whole game: after a play, the channel stays closed for the given cooldown of real time.
    /// </summary>
    public class AudioThrottler : LazyManager<AudioThrottler>
    {
        private readonly Dictionary<int, float> _channelToLastPlayTime = new Dictionary<int, float>();

        /// <summary>
        /// Returns true, and marks the channel as just played, when the channel has not played
        /// within the last cooldown seconds.
        /// </summary>
        public bool CanPlay(int channel, float cooldown)
        {
            var now = Time.unscaledTime;
            if (_channelToLastPlayTime.TryGetValue(channel, out var lastPlayTime) && now - lastPlayTime < cooldown)
            {
                return false;
            }

            _channelToLastPlayTime[channel] = now;
            return true;
        }
    }
}

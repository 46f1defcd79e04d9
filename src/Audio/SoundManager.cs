/*
 * Spawns audio channels as copies of a source template under the manager and tracks them all in
 * one list, with twenty forming a fixed pool reused in turn for one-shot and looped sounds. Before
 * playing, the pool is checked for how many channels already hold the sound; at its simultaneous
 * limit a high-priority sound stops the first match and others are dropped. Master volume follows
 * the global setting, falling to zero when unfocused unless background audio is allowed, and is
 * recomputed on focus changes and setting changes. Each update resets channels marked dirty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Audio
{
    public class SoundManager : Manager<SoundManager>
    {
        private readonly List<AudioChannel> _channels = new List<AudioChannel>();
        /// <summary>
        /// Pool channels also live in _channels, which is why DestroyChannel must check the pool
        /// separately and refuse them.
        /// </summary>
        private readonly AudioChannel[] _pool = new AudioChannel[20];
        /// <summary>
        /// Never wrapped itself; only the index is taken modulo the pool length, so a cursor of 23
        /// selects slot 3.
        /// </summary>
        private int _nextChannelCursor;

        public AudioChannel AllocateChannel(string name)
        {
            return SpawnChannel(name);
        }

        public void DestroyChannel(AudioChannel channel)
        {
            if (!_channels.Contains(channel))
            {
                Debug.LogWarning("Can't destroy channel that was not allocated by this SoundManager.");
                return;
            }
            if (Array.IndexOf(_pool, channel) != -1)
            {
                Debug.LogWarning("You should never destroy temporary channels.");
                return;
            }
            _channels.Remove(channel);
            UnityEngine.Object.Destroy(channel.Source.gameObject);
        }

        public ImmutableList<AudioChannel> GetChannels()
        {
            return _channels.ToImmutableList();
        }

        public AudioChannel GetTemporaryChannel()
        {
            return GetNextChannel();
        }

        public void PlayLooped(Sound sound, Vector3? position = null)
        {
            Play(sound, position, true);
        }

        public void PlayOnce(Sound sound, Vector3? position = null)
        {
            Play(sound, position);
        }

        internal void OnQuit()
        {
            SetLinearVolume(0f);
        }

        protected override void OnApplicationFocus(bool focus)
        {
            InvalidateMasterVolume();
        }

        protected override void OnInitialize()
        {
            // Either setting changing recomputes master volume; the direct call below applies
            // current values at startup.
            Manager<Settings>.Current.GlobalVolume.Subscribe(delegate (float x)
            {
                InvalidateMasterVolume();
            }, false);
            Manager<Settings>.Current.PlayAudioInBackground.Subscribe(delegate (bool x)
            {
                InvalidateMasterVolume();
            }, false);
            InvalidateMasterVolume();
            // Descending, so "Channel 20" is spawned and listed first and "Channel 1" last.
            for (int i = _pool.Length - 1; i >= 0; i--)
            {
                _pool[i] = SpawnChannel("Channel " + (i + 1));
            }
        }

        protected override void OnUpdate()
        {
            foreach (AudioChannel channel in _channels)
            {
                if (channel.IsDirty)
                {
                    channel.Reset();
                }
            }
        }

        private static void SetLinearVolume(float volume)
        {
            AudioHelper.SetLinearVolume(R.Audio.DefaultAudioMixer, "MasterVolume", volume);
        }

        private int FindDuplicates(Sound preset, out AudioChannel oldestDuplicate)
        {
            oldestDuplicate = null;
            int count = 0;
            // Visits every slot once starting at the next one to be handed out; with cursor 5 the
            // order is 5 to 19 then 0 to 4, and the first match in that order counts as oldest.
            for (int i = _nextChannelCursor; i < _pool.Length + _nextChannelCursor; i++)
            {
                var channel = _pool[i % _pool.Length];
                if (channel.Sound != null && channel.Sound == preset)
                {
                    if (oldestDuplicate == null)
                    {
                        oldestDuplicate = channel;
                    }
                    count++;
                }
            }
            return count;
        }

        private AudioChannel GetNextChannel()
        {
            // Returns the slot at the current cursor, then advances it.
            return _pool[_nextChannelCursor++ % _pool.Length];
        }

        private void InvalidateMasterVolume()
        {
            // Unfocused with background audio off gives 0; otherwise the global volume value, e.g.
            // 0.8.
            SetLinearVolume(!Manager<Settings>.Current.PlayAudioInBackground && !Application.isFocused ? 0 : Manager<Settings>.Current.GlobalVolume.Value);
        }

        private void Play(Sound sound, Vector3? position, bool loop = false)
        {
            AudioChannel duplicate;
            // Only an exact match of the limit triggers this; with limit 2 and two pool channels
            // on the sound, a high-priority sound stops the first match yet still plays on the
            // next slot, which need not be the one stopped.
            if (sound.SimultaneousLimit > 0 && FindDuplicates(sound, out duplicate) == sound.SimultaneousLimit)
            {
                if (sound.IsHighPriority)
                {
                    duplicate.Source.Stop();
                }
                else
                {
                    return;
                }
            }
            var temporaryChannel = GetTemporaryChannel();
            AudioChannel.PlayOnChannel(temporaryChannel, sound, loop, position);
        }

        private AudioChannel SpawnChannel(string name)
        {
            var source = UnityEngine.Object.Instantiate(R.Prefabs.SourceTemplate, Behaviour.transform);
            source.gameObject.SetActive(true);
            AudioChannel audio = new AudioChannel(source, name);
            _channels.Add(audio);
            return audio;
        }
    }
}

/*
 * Plays a playlist as background music through one child audio channel and drives the music
 * mixer's volume and low-pass cutoff. Play restarts the coroutine, which waits a frame, then
 * applies the playlist's order and interlude, starts the first track, and loops forever starting
 * each next track after a pause. _tracks, _cursor and _interlude are shared between that
 * coroutine, the next-track key in OnUpdate and Stop.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using QuateRel.Audio;

namespace QuateRel
{
    public class SoundtrackPlayer : LazyManager<SoundtrackPlayer>
    {
        private AudioSourceController _channel;
        private Coroutine _coroutine;
        private int _cursor;
        private PostponableWaitForSecondsRealtime _interlude;
        private AudioClip[] _tracks;

        public bool IsPlaying => _coroutine != null;

        /// <summary>
        /// Calling Play again stops the previous coroutine before starting a new one.
        /// </summary>
        public void Play(Playlist playlist)
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            _coroutine = StartCoroutine(PlayNextFrame(playlist));
        }

        public void PlayNextTrack()
        {
            // The cursor wraps by modulo, so with 3 tracks successive calls play indices 0, 1, 2,
            // 0. It needs _tracks set, which happens only after Play's first frame.
            var track = _tracks[_cursor++ % _tracks.Length];
            _channel.Play(track);
        }

        public void Stop()
        {
            _channel.Stop();
            _tracks = null;
            _cursor = 0;
            _interlude = null;
            StopCoroutine(_coroutine);
            _coroutine = null;
        }

        protected override void OnInitialize()
        {
            _channel = InstantiateChild<AudioSourceController>(R.Prefabs.SoundtrackPlayer).GetComponent<AudioSourceController>();

            // Each MusicVolume notification re-applies the mixer's MusicVolume through
            // InvalidateVolume.
            Manager<Settings>.Current.MusicVolume.Subscribe(value => { InvalidateVolume(); }, true);
        }

        protected override void OnUpdate()
        {
            // The _tracks check stops the key from acting before a playlist is loaded or after
            // Stop.
            if (_tracks != null && LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.NextTrackKey))
            {
                PlayNextTrack();
            }

            const string attributeName = "MusicCutoffFreq";

            R.Audio.DefaultAudioMixer.GetFloat(attributeName, out var frequency);
            // With LowerMusicOnPause the target cutoff follows time scale: 0 gives 200 Hz, 1 or
            // more gives 5000 Hz.
            var coef = (bool)Manager<Settings>.Current.LowerMusicOnPause ? Mathf.Clamp01(Time.timeScale) : 1f;
            var minFrequency = 200;
            var maxFrequency = 5000;
            var value = Mathf.Lerp(minFrequency, maxFrequency, coef);
            // The cutoff eases toward the target by unscaledDeltaTime/0.4 each frame, for example
            // about 0.04 at 60 fps. Unscaled time keeps it moving while the game is paused.
            R.Audio.DefaultAudioMixer.SetFloat(attributeName, Mathf.Lerp(frequency, value, Time.unscaledDeltaTime / 0.4f));
        }

        private IEnumerator DoWork()
        {
            while (true)
            {
                // Once the channel falls silent, the shared interlude wait is postponed and
                // yielded before the next track starts; otherwise the check repeats next frame.
                if (!_channel.IsPlaying)
                {
                    _interlude.Postpone();
                    yield return _interlude;
                    PlayNextTrack();
                }

                yield return null;
            }

            // ReSharper disable once IteratorNeverReturns
        }

        private void InvalidateVolume()
        {
            AudioHelper.SetLinearVolume(R.Audio.DefaultAudioMixer, "MusicVolume", (float)Manager<Settings>.Current.MusicVolume);
        }

        private IEnumerator PlayNextFrame(Playlist playlist)
        {
            yield return null;

            var tracks = playlist.Tracks;

            if (playlist.Random)
            {
                // Random keys give a fresh order on every Play; otherwise the playlist's own array
                // is used unchanged.
                tracks = tracks.OrderBy(x => Random.value).ToArray();
            }

            _tracks = tracks;
            _interlude = new PostponableWaitForSecondsRealtime(playlist.Interlude);

            PlayNextTrack();
            yield return DoWork();
        }
    }
}

/*
 * A building that loops its "Default" animation once built or restored and can play one of its
 * audio sources on request.
 */
using UnityEngine;

namespace QuateRel.Buildings
{
    public class Decoration : Building
    {
        private Animation _animation;
        private AudioSource[] _audioSources;

        public void PlaySound(int audioSourceIndex)
        {
            _audioSources[audioSourceIndex].Play();
        }

        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();

            if (_animation != null)
            {
                _animation.Play("Default");
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (TryGetComponent(out _animation))
            {
                // Audio sources are collected only when an Animation component exists, so
                // PlaySound needs one.
                _audioSources = GetComponents<AudioSource>();
                _animation.wrapMode = WrapMode.Loop;
                _animation.Sample();
            }
        }
    }
}

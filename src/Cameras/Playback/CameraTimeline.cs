/*
 * Plays a list of camera keyframes by turning them into position, rotation and field-of-view
 * curves keyed at cumulative transition times. Edits to the list only mark the curves dirty. Seek
 * or EvaluatePosition rebuilds them the next time it is called. Setting PlaybackPosition runs
 * Seek, which wraps the time into the timeline length and writes the sampled pose straight to the
 * camera. NextFrame advances that position by unscaled frame time times Scale.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Cameras.Playback
{
	public class CameraTimeline
	{
		private readonly List<CameraKeyframe> _keyframes = new List<CameraKeyframe>();

		private readonly Vector3CameraCurve _positionCurve = new Vector3CameraCurve();
		private readonly QuaternionCameraCurve _rotationCurve = new QuaternionCameraCurve();
		private readonly FloatCameraCurve _fieldOfViewCurve = new FloatCameraCurve();

		private Camera _camera;
		/// <summary>
		/// Cached length. Null means it must be recomputed on the next read.
		/// </summary>
		private float? _duration;
		private float _playbackPosition;
		/// <summary>
		/// Set by every keyframe edit and by Clear. Cleared only by InvalidateCurves.
		/// </summary>
		private bool _curvesDirty;

		public CameraTimeline(Camera camera)
		{
			_camera = camera;
			Keyframes = new ImmutableList<CameraKeyframe>(_keyframes);
		}

		public ImmutableList<CameraKeyframe> Keyframes { get; }

		public float PlaybackPosition
		{
			get => _playbackPosition;
			set => Seek(value);
		}

		public float Scale { get; set; } = 1;
		/// <summary>
		/// On a null cache, the length is recomputed by CalculateDuration and stored.
		/// InvalidateCurves also overwrites it when it rebuilds the curves.
		/// </summary>
		public float Duration => _duration ?? (_duration = CalculateDuration()).Value;

		public void Add(CameraKeyframe keyframe)
		{
			_keyframes.Add(keyframe);
			SetAllDirty();
		}

		public void Move(int index, CameraKeyframe keyframe)
		{
			_keyframes[index] = keyframe;
			SetAllDirty();
		}

		public void Remove(int index)
		{
			_keyframes.RemoveAt(index);
			SetAllDirty();
		}

		/// <summary>
		/// Unscaled time keeps playback moving whatever Time.timeScale is. For example, Scale 1.2
		/// at a 0.016 s frame advances the position by 0.0192 s. A negative Scale moves the
		/// position backwards, and Seek wraps it.
		/// </summary>
		public void NextFrame(bool ignoreScale = false)
		{
			float scale = ignoreScale ? 1 : Scale;
			// This goes through the PlaybackPosition setter, so Seek also moves the camera.
			PlaybackPosition += Time.unscaledDeltaTime * scale;
		}

		public Vector3 EvaluatePosition(float playbackPosition)
		{
			if (_curvesDirty)
				InvalidateCurves();
			return _positionCurve.Evaluate(playbackPosition);
		}

		/// <summary>
		/// Curves are marked dirty here, so they are rebuilt without the old keys on next use.
		/// </summary>
		public void Clear()
		{
			_keyframes.Clear();
			_curvesDirty = true;
			_playbackPosition = 0;
			// The length is set to 0 rather than null, so it stays 0 until the next edit clears
			// the cache.
			_duration = 0;
		}

		private void Seek(float playbackPosition)
		{
			if (_curvesDirty)
				InvalidateCurves();

			// A zero Duration, as with one keyframe or all-zero transitions, pins the position
			// to 0.
			playbackPosition = Duration != 0 ? playbackPosition % Duration : 0;
			// In C#, % keeps the sign of the left operand. With Duration 4, a position of -1 stays
			// -1 and is shifted here to 3, which keeps the result in [0, Duration).
			if (playbackPosition < 0)
				playbackPosition += Duration;

			var position = _positionCurve.Evaluate(playbackPosition);
			var rotation = _rotationCurve.Evaluate(playbackPosition);
			var fieldOfView = _fieldOfViewCurve.Evaluate(playbackPosition);

			ApplyCameraProperties(position, rotation, fieldOfView);

			// The wrapped value is stored, so reading PlaybackPosition returns the time within the
			// loop.
			_playbackPosition = playbackPosition;
		}

		private void ApplyCameraProperties(Vector3 position, Quaternion rotation, float fieldOfView)
		{
			_camera.transform.position = position;
			_camera.transform.rotation = rotation;
			_camera.fieldOfView = fieldOfView;
		}

		/// <summary>
		/// Rebuilds all three curves. Each key time is the running sum of transition durations,
		/// skipping the first keyframe's. For example, durations 7, 2, 3 give key times 0, 2, 5 and
		/// a length of 5. A property marked Ignored gets no key, so its curve interpolates straight
		/// across that keyframe.
		/// </summary>
		private void InvalidateCurves()
		{
			_positionCurve.Clear();
			_rotationCurve.Clear();
			_fieldOfViewCurve.Clear();

			float totalPlaybackPosition = 0;
			float totalTransitionDuration = 0;
			for (int i = 0; i < _keyframes.Count; i++)
			{
				var keyframe = _keyframes[i];

				// the first keyframe has no transition leading into it
				var transitionPlaybackPosition = i == 0 ? 0 : keyframe.TransitionDuration;

				totalPlaybackPosition += transitionPlaybackPosition;
				totalTransitionDuration += transitionPlaybackPosition;

				if (!keyframe.Position.Ignored)
					_positionCurve.AddKey(totalPlaybackPosition, keyframe.Position);

				if (!keyframe.Rotation.Ignored)
					_rotationCurve.AddKey(totalPlaybackPosition, Quaternion.Euler(keyframe.Rotation));

				if (!keyframe.FieldOfView.Ignored)
					_fieldOfViewCurve.AddKey(totalPlaybackPosition, keyframe.FieldOfView);
			}

			_curvesDirty = false;
			_duration = totalTransitionDuration;
		}

		/// <summary>
		/// Sums TransitionDuration over every keyframe, the first one included.
		/// </summary>
		private float CalculateDuration()
		{
			var duration = 0f;
			foreach (var keyframe in _keyframes)
				duration += keyframe.TransitionDuration;
			return duration;
		}

		/// <summary>
		/// Clearing the cache forces Duration to be recomputed on its next read.
		/// </summary>
		private void SetAllDirty()
		{
			_curvesDirty = true;
			_duration = null;
		}
	}
}

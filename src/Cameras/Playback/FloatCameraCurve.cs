/*
 * Wraps an AnimationCurve and adds keys without smoothing them. Interpolate runs with AutoClamped
 * mode only on the first Evaluate after new keys are added, so adding many keys in a row costs one
 * pass.
 */
using UnityEngine;

namespace QuateRel.Cameras.Playback
{
	public class FloatCameraCurve
	{
		private readonly AnimationCurve _curve = new AnimationCurve();

		private bool _dirty;

		public void AddKey(float time, float value)
		{
			_curve.AddKey(time, value);
			_dirty = true;
		}

		public float Evaluate(float time)
		{
			if (_dirty)
				Invalidate();
			return _curve.Evaluate(time);
		}

		public void Clear()
		{
			_curve.Clear();
		}

		private void Invalidate()
		{
			_curve.Interpolate(AnimationCurveInterpolationMode.AutoClamped);
			_dirty = false;
		}
	}
}

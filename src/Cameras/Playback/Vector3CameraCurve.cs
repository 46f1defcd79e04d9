/*
 * Interpolates a Vector3 by keeping one float curve per axis, all keyed at the same times. The
 * axes are sampled independently and recombined.
 */
using UnityEngine;

namespace QuateRel.Cameras.Playback
{
	public class Vector3CameraCurve
	{
		private readonly FloatCameraCurve _x = new FloatCameraCurve();
		private readonly FloatCameraCurve _y = new FloatCameraCurve();
		private readonly FloatCameraCurve _z = new FloatCameraCurve();

		public void AddKey(float time, Vector3 value)
		{
			_x.AddKey(time, value.x);
			_y.AddKey(time, value.y);
			_z.AddKey(time, value.z);
		}

		public Vector3 Evaluate(float time)
		{
			return new Vector3(
				_x.Evaluate(time),
				_y.Evaluate(time),
				_z.Evaluate(time)
			);
		}

		public void Clear()
		{
			_x.Clear();
			_y.Clear();
			_z.Clear();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Cameras.Playback
{
	/// <summary>
	/// Interpolates a rotation by keeping one float curve per quaternion component, keyed at the
	/// same times. Evaluate rebuilds the quaternion directly from the four sampled components.
	/// _values remembers the stored form of each key so that the next key can be sign-matched
	/// against it.
	/// </summary>
	public class QuaternionCameraCurve
	{
		private readonly FloatCameraCurve _x = new FloatCameraCurve();
		private readonly FloatCameraCurve _y = new FloatCameraCurve();
		private readonly FloatCameraCurve _z = new FloatCameraCurve();
		private readonly FloatCameraCurve _w = new FloatCameraCurve();
		private readonly List<Quaternion> _values = new List<Quaternion>();

		public void AddKey(float time, Quaternion value)
		{
			// q and -q describe the same rotation. If the new key points into the opposite
			// hemisphere from the last stored key (negative dot), it is negated. This makes each
			// component curve move the short way instead of swinging through the opposite signs.
			if (_values.Count > 0 && Quaternion.Dot(_values[_values.Count - 1], value) < 0)
			{
				value.x = -value.x;
				value.y = -value.y;
				value.z = -value.z;
				value.w = -value.w;
			}

			// The possibly negated value is stored, so the next comparison uses the sign that is
			// actually in the curves.
			_values.Add(value);
			_x.AddKey(time, value.x);
			_y.AddKey(time, value.y);
			_z.AddKey(time, value.z);
			_w.AddKey(time, value.w);
		}

		public Quaternion Evaluate(float time)
		{
			return new Quaternion(
				_x.Evaluate(time),
				_y.Evaluate(time),
				_z.Evaluate(time),
				_w.Evaluate(time)
			);
		}

		public void Clear()
		{
			_x.Clear();
			_y.Clear();
			_z.Clear();
			_w.Clear();
			_values.Clear();
		}
	}
}

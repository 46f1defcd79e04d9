/*
 * Wraps a camera value with an Ignored flag, which CameraTimeline checks to leave that property
 * out of its curves. Implicit conversions in both directions let keyframes be built from raw
 * values and read as raw values. Equality and hashing cover both the value and the flag.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.Cameras.Playback
{
	public struct CameraProperty<T>: IEquatable<CameraProperty<T>> where T : IEquatable<T>
	{
		public T Value;
		public bool Ignored;

		/// <summary>
		/// A property converted from a plain value always has Ignored false.
		/// </summary>
		public static implicit operator CameraProperty<T>(T value)
		{
			return new CameraProperty<T>() {
				Value = value
			};
		}

		public static implicit operator T(CameraProperty<T> property)
		{
			return property.Value;
		}

		public static bool operator ==(CameraProperty<T> a, CameraProperty<T> b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(CameraProperty<T> a, CameraProperty<T> b)
		{
			return !a.Equals(b);
		}

		public bool Equals(CameraProperty<T> other)
		{
			return Value.Equals(other.Value) && Ignored == other.Ignored;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is CameraProperty<T> && Equals((CameraProperty<T>)obj);
		}

		public override int GetHashCode()
		{
			// The hash combines Value and Ignored, matching what Equals compares, so equal
			// properties hash equally.
			return (unchecked(-1543541249 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(Value)) * -1521134295 + Ignored.GetHashCode();
		}
	}
}

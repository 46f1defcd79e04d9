/*
 * Pairs a 2D position with a color, with value equality that requires both fields to match.
 */
using System;
using UnityEngine;

namespace QuateRel.UI
{
	[Serializable]
	public struct LinePoint : IEquatable<LinePoint>
	{
		#region Public Fields

		public Color Color;
		public Vector2 Position;

		#endregion Public Fields

		#region Public Constructors

		public LinePoint(Vector2 position, Color color)
		{
			this.Color = color;
			this.Position = position;
		}

		public LinePoint(float x, float y, Color color) : this(new Vector2(x, y), color)
		{

		}
		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// A null or non-LinePoint argument returns false; a boxed LinePoint is unboxed and
		/// compared field by field.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is LinePoint)
			{
				LinePoint other = (LinePoint)obj;
				return this.Equals(other);
			}
			return false;
		}

		public bool Equals(LinePoint other)
		{
			return this.Color.Equals(other.Color) && this.Position.Equals(other.Position);
		}

		/// <summary>
		/// Mixes Color, then Position, into a fixed seed, so points that are Equals always hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			int num = -1695330334;
			num = (num * -1521134295 + this.Color.GetHashCode()) * -1521134295 + this.Position.GetHashCode();
			return num;
		}

		public static bool operator ==(LinePoint left, LinePoint right)
		{
			return left.Equals(right);
		}

		/// <summary>
		/// Defined as the negation of ==, so the two operators never disagree.
		/// </summary>
		public static bool operator !=(LinePoint left, LinePoint right)
		{
			return !(left == right);
		}

		#endregion Public Methods
	}
}

/*
 * Pairs an offset from a base position with a direction vector, so one value can name a cell near
 * a position and the neighbouring cell it faces. It can be rotated with a building, tested against
 * another for facing the opposite way, drawn as a gizmo, and used as a value-equal key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel;

namespace QuateRel
{
	public struct OffsetDirection : IEquatable<OffsetDirection>
	{
		public Xyz Offset;

		public Xyz Direction;

		public OffsetDirection(Xyz offset, Xyz direction)
		{
			Offset = offset;
			Direction = direction;
		}

		/// <summary>
		/// Only Offset receives the translation; Direction is rotated with a default translation so
		/// it stays a pure direction.
		/// </summary>
		public OffsetDirection Rotate(BuildingRotation rotation, Xyz translation = default(Xyz))
		{
			return new OffsetDirection(Offset.Rotate(rotation, translation), Direction.Rotate(rotation, default(Xyz)));
		}

		public Xyz GetPosition(Xyz position)
		{
			return position + Offset;
		}

		public Xyz GetOppositePosition(Xyz position)
		{
			// For example, position (0,0,0), Offset (1,0,0) and Direction (0,0,1) give (1,0,1).
			return position + Offset + Direction;
		}

		public bool IsOpposite(OffsetDirection other)
		{
			// Only the directions are compared; the offsets may differ.
			return Direction == -other.Direction;
		}

		public void DrawGizmos(Xyz position)
		{
			// Half a unit is added so the line starts at the cell centre rather than its corner.
			Vector3 vector = (Vector3)(position + Offset) + Vector3.one / 2.0f;
			Vector3 v = vector + (Vector3)Direction;
			Gizmos.DrawLine(vector, v);
			Gizmos.DrawWireCube(v, Vector3.one / 10.0f);
		}

		public bool Equals(OffsetDirection other)
		{
			return Offset.Equals(other.Offset) && Direction.Equals(other.Direction);
		}

		public override bool Equals(object obj)
		{
			return obj is OffsetDirection && Equals((OffsetDirection)obj);
		}

		public override int GetHashCode()
		{
			return (unchecked(1494135428 * -1521134295) + EqualityComparer<Xyz>.Default.GetHashCode(Offset)) * -1521134295 + EqualityComparer<Xyz>.Default.GetHashCode(Direction);
		}
	}
}

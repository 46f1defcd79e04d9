/*
 * Immutable grid node that pairs a NodeType with an integer position, so that nodes compare and
 * hash by both values.
 */
using System;
using UnityEngine;

namespace QuateRel.Tools.TrackBuilder
{
	public struct Node : IEquatable<Node>
	{
		public readonly NodeType Type;

		public readonly Vector2Int Position;

		public Node(NodeType type, Vector2Int position)
		{
			Type = type;
			Position = position;
		}

		public bool Equals(Node other)
		{
			if (Type.Equals(other.Type))
			{
				return Position.Equals(other.Position);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			// A null or non-Node argument returns false.
			if (obj is Node)
			{
				Node other = (Node)obj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Folds Type's hash and then Position's hash through one multiplier, so equal nodes
			// always hash alike.
			return (unchecked(1554171551 * -1521134295) + Type.GetHashCode()) * -1521134295 + Position.GetHashCode();
		}
	}
}

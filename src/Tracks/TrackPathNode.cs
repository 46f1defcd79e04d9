/*
 * A run of connections grouped into one path node. It records its first and last connection, its
 * total length, a group id used for connectivity checks, and a debug colour. DrawGizmos draws each
 * connection as a line shifted sideways, with a small cube at the start of the first connection
 * and an arrow along the last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks
{
	public class TrackPathNode
	{
		public List<TrackConnection> Connections { get; private set; } = new();
		public Color Color { get; set; }
		public TrackConnection FirstConnection { get; set; }
		public int GroupId { get; set; }
		public TrackConnection LastConnection { get; set; }
		public float Length { get; set; }

		public virtual void Dispose()
		{
			FirstConnection = null;
			LastConnection = null;
			Connections.Clear();
			// After Dispose, Connections is null, so the node must not be drawn or used again.
			Connections = null;
		}

		public void DrawGizmos(Color color)
		{
			Gizmos.color = color;

			for (var i = 0; i < Connections.Count; i++)
			{
				var connection = Connections[i];
				var position1 = GetGizmosConnectionPosition(connection, 0);
				var position2 = GetGizmosConnectionPosition(connection, 1);

				if (connection == FirstConnection)
				{
					Gizmos.DrawWireCube(position1, Vector3.one * .1f);
				}

				if (connection == LastConnection)
				{
					GizmosUtils.DrawArrow(position1, position2);
				}
				else
				{
					Gizmos.DrawLine(position1, position2);
				}
			}
		}

		private Vector3 GetGizmosConnectionPosition(TrackConnection connection, float t)
		{
			var position = connection.Evaluate(t);
			// Cross(up, tangent) is a horizontal vector perpendicular to the tangent. The point is
			// shifted 0.1 to one side, and a reversed tangent shifts it to the other side.
			position = position + Vector3.Cross(Vector3.up, connection.EvaluateTangent(t)) * .1f;
			return position;
		}
	}
}

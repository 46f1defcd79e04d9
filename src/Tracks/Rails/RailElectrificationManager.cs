/*
 * Places electrification poles and refreshes overhead wires for runs of connected rails. Rails
 * queued by MarkDirty are processed once per late update. Invalidate gathers the run of
 * connections sharing the rail's electrification mode and spaces poles evenly along it. It then
 * updates each rail's pole and wire, plus the wires of rails just outside both ends. Every rail in
 * a processed run is remembered until the end of the late update, so other dirty rails from that
 * run are not processed twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tracks.Rails
{
	public class RailElectrificationManager : LazyManager<RailElectrificationManager>
	{
		public const string ResearchUri = "base/rails_2.research";
		private readonly UniqueList<Rail> _dirtyRails = new UniqueList<Rail>();
		/// <summary>
		/// Filled by every Invalidate call and cleared only at the end of OnLateUpdate. A direct
		/// Invalidate call therefore also causes its rails to be skipped if they were marked dirty
		/// in the same frame.
		/// </summary>
		private readonly UniqueList<Rail> _invalidatedRails = new UniqueList<Rail>();

		public void MarkDirty(Rail rail)
		{
			this._dirtyRails.Add(rail);
		}

		protected override void OnLateUpdate()
		{
			for (int i = 0; i < this._dirtyRails.Count; i++)
			{
				Rail rail = this._dirtyRails[i];
				if (!this._invalidatedRails.Contains(rail))
				{
					this.Invalidate(rail);
				}
			}
			this._dirtyRails.Clear();
			this._invalidatedRails.Clear();
		}

		public void Invalidate(Rail rail)
		{
			using (PooledList<TrackConnection> pooledList = PooledList<TrackConnection>.Take())
			{
				using (PooledList<bool> pooledList2 = PooledList<bool>.Take())
				{
					RailElectrificationTrackNodeSelector.Current.Select(rail, pooledList);
					float num = 0f;
					foreach (TrackConnection connection in pooledList)
					{
						this._invalidatedRails.Add((Rail)connection.Track);
						num += connection.Length;
						pooledList2.Add(false);
					}
					// Target spacing is the run length split into equal parts of at most 10. For
					// example, 25 gives 25 / ceil(2.5) = 25 / 3 ≈ 8.33.
					float num2 = num / Mathf.Ceil(num / 10f);
					int? pole = null;
					// Starts the accumulator at float.MaxValue so the first valid connection gets
					// a pole at once.
					float num3 = 3.40282347E+38f;
					for (int i = 0; i < pooledList.Count; i++)
					{
						TrackConnection trackConnection = pooledList[i];
						Rail rail2 = (Rail)trackConnection.Track;
						num3 += trackConnection.Length;
						rail2.InvalidateWire();
						// Remembers the latest connection that may carry a pole. A pole placed
						// below goes there, possibly some way behind the current connection.
						if (this.IsValid(trackConnection, rail2))
						{
							pole = new int?(i);
						}
						// A pole is committed when the spacing is reached, at a turn or slope
						// transition, or at the run's last connection. This happens only if a
						// candidate exists; otherwise the accumulated length keeps growing.
						if ((num3 >= num2 || this.IsPoleRailType(rail2.Type) || i == pooledList.Count - 1) && pole != null)
						{
							pooledList2[pole.Value] = true;
							num3 = 0f;
							pole = null;
						}
					}
					for (int j = 0; j < pooledList.Count; j++)
					{
						TrackConnection connection2 = pooledList[j];
						Rail rail3 = (Rail)connection2.Track;
						// Flagged rails get a pole on the connection chosen by GetPoleConnection;
						// all others are told they have none.
						rail3.InvalidatePole(pooledList2[j] ? ((RailConnection)this.GetPoleConnection(connection2, rail3)) : null);
					}
					if (pooledList.Count > 0)
					{
						this.InvalidateConnectedWires(pooledList[0]);
						// Refreshes the neighbors beyond both ends, the run's first connection and
						// the far side of its last.
						this.InvalidateConnectedWires(pooledList[pooledList.Count - 1].InnerConnection);
					}
				}
			}
		}

		private void InvalidateConnectedWires(TrackConnection connection)
		{
			using (IEnumerator<TrackConnection> enumerator = connection.OuterConnections.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TrackConnection trackConnection = enumerator.Current;
					((Rail)trackConnection.Track).InvalidateWire();
				}
			}
		}

		private bool IsValid(TrackConnection connection, Rail rail)
		{
			// A pole candidate has no linked rails and either no parent or a bridge parent.
			// Straight and diagonal pieces also need to have no signals; other types are not
			// checked for signals.
			return rail.LinkedRailCount <= 0 && (!(rail.Parent != null) || rail.Parent is RailBridge) && ((rail.Type != RailType.Straight && rail.Type != RailType.Diagonal) || rail.SignalCount <= 0);
		}

		private TrackConnection GetPoleConnection(TrackConnection connection, Rail rail)
		{
			// A rail in Right mode uses the connection itself; every other mode uses its
			// InnerConnection.
			if (rail.ElectrificationMode != RailElectrificationMode.Right)
			{
				return connection.InnerConnection;
			}
			return connection;
		}

		private bool IsPoleRailType(RailType railType)
		{
			return railType == RailType.TurnRight || railType == RailType.TurnLeft || railType == RailType.StraightSlopeIn || railType == RailType.StraightSlopeOut || railType == RailType.StraightSlopeInOut || railType == RailType.DiagonalSlopeIn || railType == RailType.DiagonalSlopeOut || railType == RailType.DiagonalSlopeInOut;
		}
	}
}

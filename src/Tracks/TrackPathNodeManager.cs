/*
 * Splits the connections of built tracks into path nodes. A path node is a maximal run where every
 * step has exactly one way on in each direction and CanPass allows crossing. The manager answers
 * whether two connections lie in one connected group. MarkDirty queues a track and tears down the
 * nodes touching it. Invalidate, run from IsConnected and every LateUpdate, builds nodes for
 * connections of dirty built tracks that have none. The subclass stores ownership through
 * GetPathNode and SetPathNode. Group ids come from a lazy flood fill and stay valid in
 * _validGroupIds until a node of that group is removed.
 */
namespace QuateRel.Tracks
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using QuateRel.Diagnostics;
	using UnityEngine;

	public abstract class TrackPathNodeManager<T, TTrackPathNode> : LazyManager<T>
		where T : TrackPathNodeManager<T, TTrackPathNode>, new()
		where TTrackPathNode : TrackPathNode, new()
	{
		public void Invalidate()
		{
			// The loop uses an index so that tracks appended during the loop are processed too.
			// This happens when CreateNode, through Capture and RemoveNode, marks more tracks
			// dirty.
			for (var i = 0; i < _dirtyTracks.Count; i++)
			{
				var track = _dirtyTracks[i];

				if (track.IsBuilt)
				{
					for (var j = 0; j < track.ConnectionCount; j++)
					{
						var connection = track.GetConnection(j);

						// A connection already captured by a node created earlier in this pass is
						// skipped.
						if (GetPathNode(connection) == null)
						{
							if (ShouldCreateNode(connection))
							{
								CreateNode(connection);
							}
						}
					}
				}
			}

			_dirtyTracks.Clear();
		}
		
		public bool IsConnected(TrackConnection connection1, TrackConnection connection2)
		{
			// A flood fill over neighbouring nodes, following successors from LastConnection and
			// predecessors from FirstConnection. Every node it reaches gets a fresh id. Ids start
			// at 1 through the pre-increment, so a new node's default group id of 0 is never valid
			// and always triggers grouping.
			void Group(TTrackPathNode pathNode)
			{
				if (_validGroupIds.Contains(pathNode.GroupId))
				{
					return;
				}

				try
				{
					_groupStopwatch.Start();
					var groupId = ++_lastGroupId;
					_tempPathNodes.Add(pathNode);

					for (var i = 0; i < _tempPathNodes.Count; i++)
					{
						var testPathNode = _tempPathNodes[i];

						if (testPathNode.GroupId != groupId)
						{
							testPathNode.GroupId = groupId;

							foreach (var innerConnection in testPathNode.LastConnection.InnerConnection.OuterConnections)
							{
								AddTempTrackPathNode(innerConnection);
							}

							foreach (var innerConnection in testPathNode.FirstConnection.OuterConnections)
							{
								AddTempTrackPathNode(innerConnection.InnerConnection);
							}
						}
					}

					_validGroupIds.Add(groupId);
				}
				finally
				{
					// The temp list is cleared and the stopwatch stopped even if grouping throws.
					// The stopwatch is never reset, so it accumulates total grouping time.
					_tempPathNodes.Clear();
					_groupStopwatch.Stop();
				}
			}

			// Invalidate runs first so nodes exist for recently changed tracks.
			Invalidate();
			var pathNode1 = GetPathNode(connection1);
			var pathNode2 = GetPathNode(connection2);

			if (pathNode1 != null && pathNode2 != null)
			{
				Group(pathNode1);
				// If both nodes are in one group, the second call returns at once because the
				// first already validated that id.
				Group(pathNode2);
				return pathNode1.GroupId == pathNode2.GroupId;
			}
			else
			{
				// A connection without a node, for example one ShouldCreateNode declined, is
				// reported as not connected.
				return false;
			}
		}

		public void MarkDirty(Track track)
		{
			// Removing a node also marks every track in it dirty, so neighbouring runs are rebuilt
			// on the next Invalidate.
			_dirtyTracks.Add(track);

			for (int i = 0; i < track.ConnectionCount; i++)
			{
				var pathNode = GetPathNode(track.GetConnection(i));

				if (pathNode != null)
				{
					RemoveNode(pathNode);
				}
			}
		}

		protected virtual bool CanPass(TrackConnection connection1, TrackConnection connection2)
		{
			// connection1 is always the earlier connection in travel order. A stop connection is
			// therefore captured as the last connection of its node, and no node continues past
			// it.
			if (connection1.Track.Parent is VehicleStation station && station.IsStop(connection1))
			{
				// Don't cross station stop connections.
				return false;
			}

			if (connection1.Track.Parent is VehicleDepot depot)
			{
				if (connection1 == depot.SpawnConnection || connection1 == depot.DespawnConnection)
				{
					// Don't cross depot spawn / despawn nodes.
					return false;
				}
			}

			return true;
		}

		protected virtual float GetLength(TrackConnection connection)
		{
			return connection.Length;
		}

		protected override void OnDrawGizmos()
		{
			if (DebugSettings.VehiclePathNodes)
			{
				for (var i = 0; i < _pathNodes.Count; i++)
				{
					var node = _pathNodes[i];
					node.DrawGizmos(node.Color);
				}
			}

			if (DebugSettings.VehiclePathNodeGroups)
			{
				for (var i = 0; i < _pathNodes.Count; i++)
				{
					var node = _pathNodes[i];

					if (_validGroupIds.Contains(node.GroupId))
					{
						node.DrawGizmos(GenerateColor(node.GroupId));
					}
				}
			}
		}

		protected override void OnLateUpdate()
		{
			Invalidate();

			if (DebugSettings.TrackPathNodeManager)
			{
				GUIHelper.Draw(() =>
				{
					GUILayout.TextArea($"{GetType().Name}\nPath nodes: { _pathNodes.Count} ({ _nodesCreated} total)\nGroup: { _groupStopwatch.GetElapsedMillisecondsString()}");
				});
			}
		}

		protected virtual bool ShouldCreateNode(TrackConnection connection) => true;

		private static UnityEngine.Color GenerateColor(int id)
		{
			// The hue advances 0.23 per id and wraps. For example, id 5 gives 1.15 % 1 = 0.15.
			return UnityEngine.Color.HSVToRGB((id * .23f) % 1f, 1, 1);
		}

		private void AddTempTrackPathNode(TrackConnection connection)
		{
			var pathNode = GetPathNode(connection);

			if (pathNode != null)
			{
				_tempPathNodes.Add(pathNode);
			}
		}

		private void Capture(TTrackPathNode pathNode, TrackConnection connection)
		{
			// A connection owned by another node causes that whole node to be removed. Its tracks
			// are marked dirty so the remainder is rebuilt later.
			var lastOwner = GetPathNode(connection);

			if (lastOwner != null)
			{
				RemoveNode(lastOwner);
			}

			if (GetPathNode(connection) != null)
			{
				throw new InvalidOperationException("Can't set path node twice.");
			}

			SetPathNode(connection, pathNode);
			pathNode.Length += GetLength(connection);
			pathNode.Connections.Add(connection);
		}

		private TrackConnection CaptureBackward(TTrackPathNode pathNode, TrackConnection connection)
		{
			// The start connection is captured first and then its predecessors, so Connections
			// fills in reverse travel order. The loop returns the earliest connection it reached.
			while (true)
			{
				Capture(pathNode, connection);

				var nextConnection = GetPreviousConnection(pathNode, connection);

				if (nextConnection == null)
				{
					break;
				}

				if (!CanPass(nextConnection, connection))
				{
					break;
				}

				connection = nextConnection;
			}

			return connection;
		}

		private TrackConnection CaptureForward(TTrackPathNode pathNode, TrackConnection connection)
		{
			// Successors are appended after the start connection, and the loop returns the last
			// one captured.
			while (true)
			{
				var nextConnection = GetNextConnection(pathNode, connection);

				if (nextConnection == null)
				{
					break;
				}

				if (!CanPass(connection, nextConnection))
				{
					break;
				}

				connection = nextConnection;
				Capture(pathNode, connection);
			}

			return connection;
		}

		private void CreateNode(TrackConnection connection)
		{
			_nodesCreated++;

			var pathNode = new TTrackPathNode
			{
				Color = GenerateColor(_nodesCreated),
			};

			pathNode.FirstConnection = CaptureBackward(pathNode, connection);
			// Reversing the list puts the backward part in travel order before CaptureForward
			// appends the successors.
			pathNode.Connections.Reverse();
			pathNode.LastConnection = CaptureForward(pathNode, connection);
			_pathNodes.Add(pathNode);
		}

		private TrackConnection GetNextConnection(TTrackPathNode pathNode, TrackConnection connection)
		{
			// A step goes from the connection's InnerConnection to its single outer connection.
			// Both sides must have exactly one outer connection. Reaching a connection this node
			// already owns ends a loop.
			connection = connection.InnerConnection;

			if (connection.OuterConnectionCount != 1)
			{
				return null;
			}

			connection = connection.GetOuterConnection(0);

			if (connection.OuterConnectionCount != 1)
			{
				return null;
			}

			if (GetPathNode(connection) == pathNode)
			{
				return null;
			}

			return connection;
		}

		private TrackConnection GetPreviousConnection(TTrackPathNode pathNode, TrackConnection connection)
		{
			// This mirrors GetNextConnection: it steps through the single outer connection, then
			// takes its InnerConnection.
			if (connection.OuterConnectionCount != 1)
			{
				return null;
			}

			connection = connection.GetOuterConnection(0);

			if (connection.OuterConnectionCount != 1)
			{
				return null;
			}

			connection = connection.InnerConnection;

			if (GetPathNode(connection) == pathNode)
			{
				return null;
			}

			return connection;
		}

		private void RemoveNode(TTrackPathNode pathNode)
		{
			// Invalidating the group id makes the remaining nodes of that group, which still carry
			// the stale id, regroup on the next query.
			_validGroupIds.Remove(pathNode.GroupId);

			for (var i = 0; i < pathNode.Connections.Count; i++)
			{
				var connection = pathNode.Connections[i];
				SetPathNode(connection, null);
				_dirtyTracks.Add(connection.Track);
			}

			pathNode.Dispose();
			_pathNodes.QuickRemove(pathNode);
		}

		private readonly UniqueList<Track> _dirtyTracks = new();
		private readonly Stopwatch _groupStopwatch = new();
		private readonly UniqueList<TTrackPathNode> _pathNodes = new();
		private readonly List<TTrackPathNode> _tempPathNodes = new();
		private readonly HashSet<int> _validGroupIds = new();
		private int _lastGroupId;
		private int _nodesCreated;

		protected abstract TTrackPathNode GetPathNode(TrackConnection connection);
		protected abstract void SetPathNode(TrackConnection connection, TTrackPathNode pathNode);
	}
}

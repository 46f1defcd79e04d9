/*
 * The rail version of a track connection. It knows the signal block it belongs to, may carry a
 * signal, and computes where signals and electrification poles stand beside the track. The block
 * accessors go through IsBlockValid, which builds a missing block on the spot when the track is
 * built. Changing the signal updates the track's signal count and marks both the blocks and the
 * path nodes dirty.
 */
using System;
using UnityEngine;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tracks.Rails
{
	public class RailConnection : TrackConnection
	{
		private const float SignalOffset = 0.72f;
		private const float SignalPosition = 0.5f;
		private RailSignal _signal;

		public RailBlock Block { get; internal set; }

		public new RailConnection InnerConnection
		{
			get
			{
				return (RailConnection)base.InnerConnection;
			}
			set
			{
				base.InnerConnection = value;
			}
		}

		public TrackPathNode PathNode { get; set; }

		public RailSignal Signal
		{
			get
			{
				return this._signal;
			}
			set
			{
				// Replacing a signal destroys the previous signal's game object and keeps
				// Track.SignalCount equal to the number of connections holding one. Any assignment
				// marks blocks and path nodes dirty.
				if (this._signal != null)
				{
					this.Track.SignalCount--;
					UnityEngine.Object.Destroy(this._signal.gameObject);
				}
				this._signal = value;
				if (this._signal != null)
				{
					this.Track.SignalCount++;
				}
				this.Track.MarkBlocksDirty();
				LazyManager<RailPathNodeManager>.Current.MarkDirty(this.Track);
			}
		}

		public new Rail Track
		{
			get
			{
				return (Rail)base.Track;
			}
		}

		public void AddBlockValue(int value)
		{
			if (!this.IsBlockValid())
			{
				return;
			}
			this.Block.Value += value;
		}

		public bool BlockIsOpen()
		{
			return this.IsBlockValid() && this.Block.IsOpen;
		}

		public bool CanSetSignal()
		{
			// Signals are refused on cap tracks, on tracks with linked rails, and where the track
			// disallows them.
			return !this.Track.DisallowSignals && this.Track.Type != RailType.StraightCap && this.Track.Type != RailType.DiagonalCap && this.Track.LinkedRailCount == 0;
		}

		public void DrawBlockGizmos()
		{
			if (this.Block == null)
			{
				return;
			}
			Gizmos.color = this.Block.Color;
			// Marker sits a quarter of the way along. It is a wire square when the block is open
			// and a filled square when it is closed.
			Vector3 position = this.Evaluate(0.25f);
			if (this.Block.IsOpen)
			{
				Gizmos.DrawWireCube(position, new Vector3(0.1f, 0f, 0.1f));
				return;
			}
			Gizmos.DrawCube(position, new Vector3(0.1f, 0f, 0.1f));
		}

		public void DrawSignalPositionGizmos()
		{
			if (!this.CanSetSignal())
			{
				return;
			}
			Vector3 signalPosition = this.GetSignalPosition();
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(this.Position, signalPosition);
			Gizmos.DrawWireCube(signalPosition, new Vector3(0.1f, 0f, 0.1f));
			Gizmos.DrawLine(signalPosition, signalPosition + this.GetSignalRotation() * new Vector3(0f, 0f, -0.3f));
		}

		/// <summary>
		/// Returns 0 when no block exists, which happens only on an unbuilt track.
		/// </summary>
		public int GetBlockValue()
		{
			if (!this.IsBlockValid())
			{
				return 0;
			}
			return this.Block.Value;
		}

		public new RailConnection GetOuterConnection(int index)
		{
			return (RailConnection)base.GetOuterConnection(index);
		}

		public Vector3 GetPolePosition()
		{
			// The pole stands at the midpoint, 0.72 to the right of the tangent, the same offset
			// the signal uses. Cross(up, tangent) gives the right-hand side in Unity's left-handed
			// frame.
			float t = 0.5f;
			Vector3 a = Vector3.Cross(Vector3.up, this.EvaluateTangent(t)).normalized;
			return this.Evaluate(t) + a * 0.72f - this.Track.CurveOffset;
		}

		public Quaternion GetPoleRotation()
		{
			float t = 0.5f;
			// Faces along the tangent flattened to the horizontal plane, so slopes do not tilt the
			// pole.
			return Quaternion.LookRotation(this.EvaluateTangent(t).WithY(0f, true).normalized);
		}

		public Vector3 GetSignalPosition()
		{
			float signalPositionT = this.GetSignalPositionT();
			Vector3 a = Vector3.Cross(Vector3.up, this.EvaluateTangent(signalPositionT)).normalized;
			return this.Evaluate(signalPositionT) + a * SignalOffset - this.Track.CurveOffset;
		}

		public Quaternion GetSignalRotation()
		{
			// The signal faces against the direction of travel, also flattened.
			return Quaternion.LookRotation(-this.EvaluateTangent(this.GetSignalPositionT()).WithY(0f, true).normalized);
		}

		private float GetSignalPositionT()
		{
			// Half a unit before the end. For example, Length 2 gives (2 - 0.5) / 2 = 0.75.
			return (this.Length - 0.5f) / this.Length;
		}

		private bool IsBlockValid()
		{
			// Queues and rebuilds at once, so the caller sees the block within the same call. It
			// still returns false for an unbuilt track.
			if (this.Block == null && this.Track.IsBuilt)
			{
				LazyManager<RailBlockManager>.Current.MarkDirty(this);
				LazyManager<RailBlockManager>.Current.Invalidate();
			}
			return this.Block != null;
		}
	}
}

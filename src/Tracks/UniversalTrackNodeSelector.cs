/*
 * Finds connected track pieces of any kind, road, rail or conveyor, through the base selector
 * while keeping the search on one level. Select records whether the starting track's parent is a
 * bridge or a tunnel, and IsValid reads those flags to admit only tracks with the same kind of
 * parent.
 */
using System;
using System.Collections.Generic;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tracks
{
	public class UniversalTrackNodeSelector : TrackNodeSelector<Track>
	{
		/// <summary>
		/// One shared instance, whose two flags are overwritten by each Select call.
		/// </summary>
		public static UniversalTrackNodeSelector Current { get; private set; } = new UniversalTrackNodeSelector();

		private bool _isBridge;

		private bool _isTunnel;

		public override void Select(Track track, List<TrackConnection> result)
		{
			// Set before base.Select so IsValid compares every candidate with the starting track.
			this._isBridge = this.IsBridge(track);
			this._isTunnel = this.IsTunnel(track);
			base.Select(track, result);
		}

		protected override bool IsLoopOrigin(Track track)
		{
			if (track is Road)
			{
				return (track as Road).Type == RoadType.Cap || (track as Road).Type == RoadType.TurnRight;
			}
			if (track is Rail)
			{
				return (track as Rail).Type == RailType.TurnRight || (track as Rail).Type == RailType.TurnLeft;
			}
			if (track is Conveyor)
			{
				return (track as Conveyor).Type == ConveyorType.TurnRight;
			}
			return false;
		}

		protected override bool IsValid(Track track)
		{
			if (this._isBridge)
			{
				if (!this.IsBridge(track))
				{
					return false;
				}
			}
			else if (this._isTunnel)
			{
				if (!this.IsTunnel(track))
				{
					return false;
				}
			}
			else if (track.Parent != null || track.ChildrenCount > 0)
			{
				return false;
			}
			// Conveyor T and X junctions are refused whatever the starting track's parent.
			if (track is Conveyor && ((track as Conveyor).Type == ConveyorType.TJunction || (track as Conveyor).Type == ConveyorType.XJunction))
			{
				return false;
			}
			return true;
		}

		private bool IsBridge(Track track)
		{
			return track.Parent is TrackBridge;
		}

		private bool IsTunnel(Track track)
		{
			return track.Parent is TrackTunnel;
		}
	}
}

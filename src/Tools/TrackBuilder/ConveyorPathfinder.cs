/*
 * Describes a conveyor path as a chain of three node types: flat, rising one level, and falling
 * one level. All widths are 1. The static constructor builds the node types once for all
 * instances, then wires up which type may follow which.
 */
using UnityEngine;
using QuateRel;
using QuateRel.Tools;
using QuateRel.Tracks;

namespace QuateRel.Tools.TrackBuilder
{
    public class ConveyorPathfinder : VirtualTrackPathfinder
    {
        public override int SlopeWidth { get; } = 1;
        public override int SlopeInWidth { get; } = 1;
        public override int SlopeInOutWidth { get; } = 1;

        public static NodeType Straight { get; private set; }
        public static NodeType Slope { get; private set; }
        public static NodeType SlopeRotated { get; private set; }

        public override NodeType DefaultNodeType => Straight;

        public override int MinPitWidth { get; } = 3;

        static ConveyorPathfinder()
        {
            // The NodeType arguments are width, start height, end height, End flag, colour and
            // Chess. Slope goes from 0 to 1, and SlopeRotated goes from 1 to 0 with Chess set.
            Straight = new NodeType(1, 0, 0, true, Color.magenta, false);
            Slope = new NodeType(1, 0, 1, true, Color.yellow, false);
            SlopeRotated = new NodeType(1, 1, 0, true, Color.yellow, true);

            // A rising run cannot turn straight into a falling run, or the reverse, without a
            // Straight node in between.
            NodeType[] fromStraight = new NodeType[] { SlopeRotated, Straight, Slope };
            NodeType[] fromSlope = new NodeType[] { Straight, Slope };
            NodeType[] fromSlopeRotated = new NodeType[] { Straight, SlopeRotated };

            Straight.NextNodes = fromStraight;
            Slope.NextNodes = fromSlope;
            SlopeRotated.NextNodes = fromSlopeRotated;
        }
    }
}

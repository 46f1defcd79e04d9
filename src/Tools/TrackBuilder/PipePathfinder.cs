/*
 * Describes a pipe path as a chain of seven node types. A straight node leads into a rise made of
 * SlopeIn, then Slope, then SlopeOut, or into a fall made of SlopeOutRotated, then SlopeRotated,
 * then SlopeInRotated, and both return to straight. The static constructor builds the node types
 * once for every instance and then wires their follow-on tables.
 */
using UnityEngine;
using QuateRel;
using QuateRel.Tools;
using QuateRel.Tracks;

namespace QuateRel.Tools.TrackBuilder
{
    public class PipePathfinder : VirtualTrackPathfinder
    {
        public static NodeType Straight { get; set; }
        public static NodeType SlopeIn { get; set; }
        public static NodeType Slope { get; set; }
        public static NodeType SlopeOut { get; set; }
        public static NodeType SlopeOutRotated { get; set; }
        public static NodeType SlopeRotated { get; set; }
        public static NodeType SlopeInRotated { get; set; }

        /// <summary>
        /// No value is set for these widths, so they keep the int default of 0.
        /// </summary>
        public override int SlopeWidth { get; }
        public override int SlopeInWidth { get; }
        public override int SlopeInOutWidth { get; }

        public override NodeType DefaultNodeType => Straight;

        public override int MinPitWidth { get; } = 3;

        public PipePathfinder() : base()
        {
        }

        static PipePathfinder()
        {
            Straight = new NodeType(1, 0, 0, true, Color.magenta, false);
            // SlopeIn and Slope rise from 0 to 1. The falling types from SlopeOutRotated onward
            // have Chess set. Slope and the middle falling types are weightless. The only types
            // marked End are Straight, SlopeOut and SlopeInRotated, the three whose next table is
            // fromStraight.
            SlopeIn = new NodeType(1, 0, 1, false, Color.green, false, 0, false);
            Slope = new NodeType(1, 0, 1, false, Color.yellow, false, 0, true);
            SlopeOut = new NodeType(1, 0, 0, true, Color.red, false, 1, true);
            SlopeOutRotated = new NodeType(1, 0, 0, false, Color.red, true, 0, true);
            SlopeRotated = new NodeType(1, 1, 0, false, Color.yellow, true, 0, true);
            SlopeInRotated = new NodeType(1, 1, 0, true, Color.green, true, 1, false);

            // Middle pieces share their table with the piece that enters them. This lets Slope
            // repeat any number of times before SlopeOut, and SlopeRotated repeat before
            // SlopeInRotated.
            NodeType[] fromStraight = new NodeType[] { SlopeOutRotated, Straight, SlopeIn };
            NodeType[] fromSlopeIn = new NodeType[] { SlopeOut, Slope };
            NodeType[] fromSlopeInRotated = new NodeType[] { SlopeRotated, SlopeInRotated };

            Straight.NextNodes = fromStraight;
            SlopeIn.NextNodes = fromSlopeIn;
            Slope.NextNodes = fromSlopeIn;
            SlopeOut.NextNodes = fromStraight;
            SlopeOutRotated.NextNodes = fromSlopeInRotated;
            SlopeRotated.NextNodes = fromSlopeInRotated;
            SlopeInRotated.NextNodes = fromStraight;
        }
    }
}

/*
 * Road pathfinder settings: the slope widths, the node types a road path can be made of, and which
 * node type may follow which. The static constructor builds this transition graph once per type
 * load and shares it through static properties.
 */
using UnityEngine;

namespace QuateRel.Tools.TrackBuilder
{
    public class RoadPathfinder : VirtualTrackPathfinder
    {
        public override int SlopeWidth { get; } = 2;

        public override int SlopeInWidth { get; } = 3;

        public override int SlopeInOutWidth { get; } = 4;

        public override int MinPitWidth { get; } = 6;

        public static NodeType Straight { get; private set; }

        public static NodeType SlopeIn { get; private set; }

        public static NodeType Slope { get; private set; }

        public static NodeType SlopeOut { get; private set; }

        public static NodeType SlopeOutRotated { get; private set; }

        public static NodeType SlopeRotated { get; private set; }

        public static NodeType SlopeInRotated { get; private set; }

        public static NodeType SlopeInOut { get; private set; }

        public static NodeType SlopeInOutRotated { get; private set; }

        /// <summary>
        /// Paths start from Straight when no other node type is given.
        /// </summary>
        public override NodeType DefaultNodeType => Straight;

        /// <summary>
        /// Unrotated slopes run SlopeIn, then Slope repeated, then SlopeOut. Rotated slopes run
        /// SlopeOutRotated, then SlopeRotated repeated, then SlopeInRotated. Straight, SlopeInOut
        /// and SlopeInOutRotated fit wherever the default set is allowed.
        /// </summary>
        static RoadPathfinder()
        {
            Straight = new NodeType(1, 0, 0, true, Color.magenta);
            SlopeIn = new NodeType(3, 0, 1, color: Color.green);
            Slope = new NodeType(2, 0, 1, color: Color.yellow);
            SlopeOut = new NodeType(3, 0, 1, true, Color.red);
            SlopeOutRotated = new NodeType(3, 1, 0, false, Color.red, true);
            SlopeRotated = new NodeType(2, 1, 0, false, Color.yellow, true);
            SlopeInRotated = new NodeType(3, 1, 0, true, Color.green, true);
            SlopeInOut = new NodeType(4, 0, 1, true, Color.blue);
            SlopeInOutRotated = new NodeType(4, 1, 0, true, Color.blue, true);
            // One array instance is shared by several node types, so changing its contents changes
            // the successors of all of them.
            var defaultArray = new[]
            {
                SlopeOutRotated, SlopeInOutRotated,
                Straight, SlopeIn, SlopeInOut
            };
            var slopeArray = new[] { SlopeOut, Slope };
            var rotatedArray = new[] { SlopeRotated, SlopeInRotated };
            Straight.NextNodes = defaultArray;
            SlopeIn.NextNodes = slopeArray;
            Slope.NextNodes = slopeArray;
            SlopeOut.NextNodes = defaultArray;
            SlopeOutRotated.NextNodes = rotatedArray;
            SlopeRotated.NextNodes = rotatedArray;
            SlopeInRotated.NextNodes = defaultArray;
            SlopeInOut.NextNodes = defaultArray;
            SlopeInOutRotated.NextNodes = defaultArray;
        }
    }
}

/*
 * Defines the rail pathfinder's node types, the successors each may take, and the widths of sloped
 * sections. The first NodeType argument matches those widths: 1 for Straight, 2 for Slope, 3 for
 * the slope-in and slope-out kinds, and 4 for SlopeInOut. Each Rotated variant swaps the second
 * and third arguments of its plain counterpart.
 */
using UnityEngine;

namespace QuateRel.Tools.TrackBuilder
{
    public class RailPathfinder : VirtualTrackPathfinder
    {	
        public static NodeType Straight { get; private set; }

        public static NodeType SlopeIn { get; private set; }

        public static NodeType Slope { get; private set; }

        public static NodeType SlopeOut { get; private set; }

        public static NodeType SlopeOutRotated { get; private set; }

        public static NodeType SlopeRotated { get; private set; }

        public static NodeType SlopeInRotated { get; private set; }

        public static NodeType SlopeInOut { get; private set; }

        public static NodeType SlopeInOutRotated { get; private set; }

        public override int SlopeWidth { get { return 2; } }

        public override int SlopeInWidth { get { return 3; } }

        public override int SlopeInOutWidth { get { return 4; } }

        public override int MinPitWidth { get { return 6; } }

        public override NodeType DefaultNodeType { get { return Straight; } }

        static RailPathfinder()
        {
            Straight = new NodeType(1, 0, 0, true, Color.magenta, false);
            SlopeIn = new NodeType(3, 0, 1, false, Color.green, false);
            Slope = new NodeType(2, 0, 1, false, Color.yellow, false);
            SlopeOut = new NodeType(3, 0, 1, true, Color.red, false);
            SlopeOutRotated = new NodeType(3, 1, 0, false, Color.red, true);
            SlopeRotated = new NodeType(2, 1, 0, false, Color.yellow, true);
            SlopeInRotated = new NodeType(3, 1, 0, true, Color.green, true);
            SlopeInOut = new NodeType(4, 0, 1, true, Color.blue, false);
            SlopeInOutRotated = new NodeType(4, 1, 0, true, Color.blue, true);
            // From a level node (Straight, SlopeOut, SlopeInRotated or either SlopeInOut), a path
            // may stay straight, begin a slope either way, or use a single SlopeInOut. Once
            // SlopeIn or Slope begins, only Slope or SlopeOut may follow, and the rotated chain
            // likewise continues with SlopeRotated until SlopeInRotated ends it.
            NodeType[] array = new NodeType[] { SlopeOutRotated, SlopeInOutRotated, Straight, SlopeIn, SlopeInOut };
            NodeType[] slopes = new NodeType[] { SlopeOut, Slope };
            NodeType[] slopesRotated = new NodeType[] { SlopeRotated, SlopeInRotated };
            Straight.NextNodes = array;
            SlopeIn.NextNodes = slopes;
            Slope.NextNodes = slopes;
            SlopeOut.NextNodes = array;
            SlopeOutRotated.NextNodes = slopesRotated;
            SlopeRotated.NextNodes = slopesRotated;
            SlopeInRotated.NextNodes = array;
            SlopeInOut.NextNodes = array;
            SlopeInOutRotated.NextNodes = array;
        }
    }
}

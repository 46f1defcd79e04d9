/*
 * Holds the shape of a single pathfinder node: width, offset, start and end heights, flags and a
 * debug colour. It also holds the list of node types allowed to follow it. The pathfinders create
 * these in static constructors and set NextNodes afterwards, because the follow-on tables refer to
 * node types that must already exist.
 */
using UnityEngine;
using QuateRel;
using QuateRel.Tracks;

namespace QuateRel.Tools.TrackBuilder
{
    public class NodeType
    {
        /// <summary>
        /// The short form sets Offset equal to Width and Weightless to false. For example, a width
        /// of 1 gives an offset of 1.
        /// </summary>
        public NodeType(int width, int height1, int height2, bool end = false, Color color = default, bool chess = false) : this(width, height1, height2, end, color, chess, width, false)
        {
        }

        public NodeType(int width, int height1, int height2, bool end, Color color, bool chess, int offset, bool weightless)
        {
            Width = width;
            Offset = offset;
            Height1 = height1;
            Height2 = height2;
            End = end;
            Weightless = weightless;
            Color = color;
            Chess = chess;
        }

        public int Width { get; set; }
        public int Offset { get; set; }
        public int Height1 { get; set; }
        public int Height2 { get; set; }
        public bool End { get; set; }
        public bool Weightless { get; set; }
        public Color Color { get; set; }
        public bool Chess { get; set; }

        /// <summary>
        /// Left null by both constructors and must be assigned before use.
        /// </summary>
        public NodeType[] NextNodes { get; set; }
    }
}

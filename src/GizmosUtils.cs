/*
 * Static gizmo helpers for arrows and voxel boxes, to be called while Unity draws gizmos; a voxel
 * position is the minimum corner of its unit cell, so boxes are centred half a size further on.
 */
using UnityEngine;

namespace QuateRel
{
    public class GizmosUtils
    {
        public static void DrawArrowWithLength(Vector3 from, Vector3 to)
        {
            DrawArrow(from, to);
        }

        public static void DrawArrow(Vector3 from, Vector3 to)
        {
            // LookRotation of from minus to faces back along the line, so the two 0.2-long rays
            // turned 30 degrees either way about Y form the arrowhead at to; identity avoids a
            // zero direction when both points match.
            var rotation = from != to ? Quaternion.LookRotation(from - to) : Quaternion.identity;

            Gizmos.DrawLine(from, to);
            Gizmos.DrawRay(to, rotation * Quaternion.Euler(0, 30, 0) * new Vector3(0, 0, 0.2f));
            Gizmos.DrawRay(to, rotation * Quaternion.Euler(0, -30, 0) * new Vector3(0, 0, 0.2f));
        }

        public static void DrawArrowRay(Vector3 from, Vector3 direction)
        {
            DrawArrow(from, from + direction);
        }

        public static void DrawVoxelSurface(Xyz position, float size = 1f)
        {
            // A flat quad at the voxel's top face, lifted 0.001 so it sits just above it.
            Gizmos.DrawCube(position + new Vector3(.5f, 1.001f, .5f), new Vector3(size, 0f, size));
        }

        public static void DrawVoxel(Xyz position)
        {
            Gizmos.DrawCube(position + Vector3.one / 2f, Vector3.one);
        }

        public static void DrawWireVoxel(Xyz position)
        {
            Gizmos.DrawWireCube(position + Vector3.one / 2f, Vector3.one);
        }

        public static void DrawVoxels(Xyz position, Xyz size)
        {
            Gizmos.DrawCube(position + (Vector3)size / 2f, size);
        }

        public static void DrawWireVoxels(Xyz position, Xyz size)
        {
            Gizmos.DrawWireCube(position + (Vector3)size / 2f, size);
        }
    }
}

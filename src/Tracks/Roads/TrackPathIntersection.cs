/*
 * Serializable record of a path index, related paths and a gizmo flag.
 */
using System;

namespace QuateRel.Tracks.Roads;

[Serializable]
public struct TrackPathIntersection
{
    public bool DrawGizmos;
    public int Path;
    public int[] Paths;
}

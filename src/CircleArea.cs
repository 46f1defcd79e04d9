/*
 * Circle in the XZ plane with an integer bounding box, for testing whether grid cells fall within
 * a radius.
 */
using UnityEngine;

namespace QuateRel;

public struct CircleArea
{
    private readonly Vector2 _center;

    public readonly int SqrRadius;

    public readonly int MinX;

    public readonly int MinZ;

    public readonly int MaxX;

    public readonly int MaxZ;

    public CircleArea(Vector3 center, int radius)
    {
        _center = new Vector2(center.x, center.z);
        SqrRadius = radius * radius;
        MinX = (int)center.x - radius;
        MinZ = (int)center.z - radius;
        MaxX = (int)center.x + radius;
        MaxZ = (int)center.z + radius;
    }

    public bool Contains(Xz xz, out float sqrDistance)
    {
        // Measured from the cell's center; with center x 3.7 and radius 2, MinX is 1 and MaxX 5,
        // and cell x 5 sits at 5.5, 1.8 away along x.
        sqrDistance = (new Vector2(xz.X + 0.5f, xz.Z + 0.5f) - _center).sqrMagnitude;
        return sqrDistance <= SqrRadius;
    }

    public bool Contains(Xz xz)
    {
        return Contains(xz, out _);
    }
}

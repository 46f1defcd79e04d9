/*
 * Lists four quarter-turn rotations, from Rotate0 at 0 through Rotate270 at 3.
 */
using UnityEngine;

namespace QuateRel
{
    public enum BuildingRotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270,
    }
}

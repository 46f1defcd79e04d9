/*
 * Holds a voxel's transparent faces, its color and a liquid flag.
 */
using UnityEngine;

namespace QuateRel
{
    public struct Voxel
    {
        public VoxelFace Transparency;
        public Color32 Color;
        public bool IsLiquid;
    }
}

/*
 * Marks the voxels a tunnel building occupies as transparent on two opposite faces once it is
 * built, and resets them when a built tunnel is removed. Voxels are read and written one at a time
 * through WorldManager, with a flag choosing the preview world or the real one.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tracks
{
    public abstract class TrackTunnel : Building
    {
        /// <summary>
        /// Casts the shared data stored by Building, so the stored object must be a
        /// TrackTunnelSharedData or the getter throws InvalidCastException.
        /// </summary>
        public TrackTunnelSharedData SharedData
        {
            get
            {
                return (TrackTunnelSharedData)_sharedData;
            }
            set
            {
                _sharedData = value;
            }
        }

        public void MakeVoxelsTransparent(bool preview)
        {
            // Rotate0 and Rotate180 open the Top and Bottom faces; any other rotation opens Left
            // and Right instead.
            VoxelFace voxelFace = Rotation == BuildingRotation.Rotate0 || Rotation == BuildingRotation.Rotate180 ? VoxelFace.Top | VoxelFace.Bottom : VoxelFace.Left | VoxelFace.Right;
            // Visits every voxel of the Size box, offset from Position.
            for (int index1 = 0; index1 < Size.X; ++index1)
            {
                for (int index2 = 0; index2 < Size.Y; ++index2)
                {
                    for (int index3 = 0; index3 < Size.Z; ++index3)
                    {
                        Xyz position = new Xyz(Position + new Xyz(index1, index2, index3));
                        Voxel voxel = Manager<WorldManager>.Current.GetVoxel(position, preview);
                        voxel.Transparency = voxelFace;
                        Manager<WorldManager>.Current.SetVoxel(position, voxel, preview);
                    }
                }
            }
        }

        public override void OnRemoving()
        {
            // Only a built tunnel changed the real world's voxels, so only then are they reset to
            // no transparency; preview voxels are not touched here.
            if (IsBuilt)
            {
                for (int index1 = 0; index1 < Size.X; ++index1)
                {
                    for (int index2 = 0; index2 < Size.Y; ++index2)
                    {
                        for (int index3 = 0; index3 < Size.Z; ++index3)
                        {
                            Xyz position = new Xyz(Position + new Xyz(index1, index2, index3));
                            Voxel voxel = Manager<WorldManager>.Current.GetVoxel(position, false);
                            voxel.Transparency = VoxelFace.None;
                            Manager<WorldManager>.Current.SetVoxel(position, voxel, false);
                        }
                    }
                }
            }
            base.OnRemoving();
        }

        protected override void OnBuilt()
        {
            base.OnBuilt();
            MakeVoxelsTransparent(false);
        }
    }
}

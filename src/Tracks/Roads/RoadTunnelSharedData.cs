/*
 * Applies a tunnel type to a road tunnel: sets the mesh for that type, a 3 by 3 by 1 size rotated
 * to the tunnel's rotation, and the type itself.
 */
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class RoadTunnelSharedData : TrackTunnelSharedData
    {
        private const int Width = 3;
        private const int Height = 3;

        public void SetType(RoadTunnel roadTunnel, TrackTunnelType type)
        {
            roadTunnel.SetMesh(GetMesh(type));
            roadTunnel.Size = new Xyz(Width, Height, 1).RotateSize(roadTunnel.Rotation);
            roadTunnel.Type = type;
        }
    }
}

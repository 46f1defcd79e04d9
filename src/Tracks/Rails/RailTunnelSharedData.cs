/*
 * Applies a tunnel type: its mesh, a 2 by 3 by 1 size rotated with the tunnel, and the type value.
 */
namespace QuateRel.Tracks.Rails {
public class RailTunnelSharedData : TrackTunnelSharedData {
    private const int Width = 2;
    private const int Height = 3;

    public void SetType(RailTunnel railTunnel, TrackTunnelType type) {
        railTunnel.SetMesh(GetMesh(type));
        railTunnel.Size = new Xyz(2, 3, 1).RotateSize(railTunnel.Rotation);
        railTunnel.Type = type;
    }
}
}

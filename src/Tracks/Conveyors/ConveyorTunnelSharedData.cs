/*
 * Applies a tunnel type by setting the tunnel's mesh and a one-cell size rotated to the tunnel's
 * rotation.
 */
namespace QuateRel.Tracks.Conveyors
{
	public class ConveyorTunnelSharedData : TrackTunnelSharedData
	{
		private const int Width = 1;
		private const int Height = 1;

		public void SetType(ConveyorTunnel conveyorTunnel, TrackTunnelType type)
		{
			conveyorTunnel.SetMesh(GetMesh(type));
			conveyorTunnel.Size = new Xyz(Width, Height, Width).RotateSize(conveyorTunnel.Rotation);
			conveyorTunnel.Type = type;
		}
	}
}

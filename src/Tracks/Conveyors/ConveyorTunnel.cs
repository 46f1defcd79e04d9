/*
 * A track tunnel that stores a tunnel type, applies it through its shared data and saves it after
 * the base state.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Conveyors
{
	public class ConveyorTunnel : TrackTunnel
	{
		[SerializeField]
		private TrackTunnelType _type;

		public new ConveyorTunnelSharedData SharedData
		{
			get => (ConveyorTunnelSharedData)_sharedData;
			set => _sharedData = value;
		}

		public TrackTunnelType Type
		{
			get => _type;
			set => _type = value;
		}

		public void SetType(TrackTunnelType type)
		{
			// Changing type is rejected once the tunnel is built, so Read must run on an unbuilt
			// tunnel.
			ThrowIfBuilt(nameof(SetType));
			SharedData.SetType(this, type);
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			// Reads in the same order Write writes: base state first, then the type as an int.
			var type = (TrackTunnelType)reader.ReadInt();
			SetType(type);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			writer.WriteInt((int)Type);
		}
	}
}

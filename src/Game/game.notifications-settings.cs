/*
 * Holds the player's notification preferences and saves them as a versioned binary record; each
 * field is read only when the stored schema version is at least the version that added it.
 */
using QuateRel.Serialization;

namespace QuateRel.Game
{
	[SchemaVersion(4)]
	public class NotificationSettings : LazyManager<NotificationSettings>, IStateSerializable
	{
		public DemandWarningsLevel DemandWarnings { get; set; }

		public bool DemandOversuppliedWarnings { get; set; } = true;

		public VehicleUnprofitableWarningsFrequency VehicleUnprofitableWarningsFrequency { get; set; } = VehicleUnprofitableWarningsFrequency.Every30Days;


		public bool ExcessiveWearWarnings { get; set; } = true;


		public void Read(StateBinaryReader reader)
		{
			// Fields gated out for older data are not read and keep the values they already hold,
			// which on a new instance are the property defaults.
			if (SchemaVersion<NotificationSettings>.AtLeast(1))
			{
				DemandWarnings = (DemandWarningsLevel)reader.ReadByte();
			}
			if (SchemaVersion<NotificationSettings>.AtLeast(2))
			{
				DemandOversuppliedWarnings = reader.ReadBool();
			}
			if (SchemaVersion<NotificationSettings>.AtLeast(3))
			{
				VehicleUnprofitableWarningsFrequency = (VehicleUnprofitableWarningsFrequency)reader.ReadByte();
			}
			if (SchemaVersion<NotificationSettings>.AtLeast(4))
			{
				ExcessiveWearWarnings = reader.ReadBool();
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			// All four fields are written in the order Read expects at schema version 4, so both
			// methods must change together.
			writer.WriteByte((byte)DemandWarnings);
			writer.WriteBool(DemandOversuppliedWarnings);
			writer.WriteByte((byte)VehicleUnprofitableWarningsFrequency);
			writer.WriteBool(ExcessiveWearWarnings);
		}
	}
}

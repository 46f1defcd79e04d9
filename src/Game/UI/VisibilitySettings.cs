/*
 * Holds one display mode per kind of world indicator and saves each one as a single byte through
 * the state serializer. Read and Write must walk the properties in the same order. Settings added
 * later sit at the end and are read only behind a SchemaVersion check. The per-frame update
 * toggles the shared Alt mode, and VisibilitySettingsHelper tests each setting's Common or Alt
 * flag against that mode.
 */
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
    [SchemaVersion(2)]
    public class VisibilitySettings : LazyManager<VisibilitySettings>, IStateSerializable
    {
        public VisibilitySettingValue CityIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue DepositIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue StationIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue DepotIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue StorageIndicators { get; set; } = VisibilitySettingValue.Alt;

        public VisibilitySettingValue DemandIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue DeviceIndicators { get; set; } = VisibilitySettingValue.Alt;

        public VisibilitySettingValue WarningIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue FloatingHints { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue LabIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue VehicleIndicators { get; set; } = VisibilitySettingValue.Alt;

        public VisibilitySettingValue WaypointIndicators { get; set; } = VisibilitySettingValue.Always;

        public VisibilitySettingValue OtherIndicators { get; set; } = VisibilitySettingValue.Always;

        /// <summary>
        /// Alt mode flag read by VisibilitySettingsHelper.IsVisible; it is not part of Read or
        /// Write, so it is not saved with the other settings.
        /// </summary>
        public bool Alt { get; private set; }

        /// <summary>
        /// Reads the eleven settings that exist at every schema version, each as a byte cast
        /// straight to the enum with no range check. The order has to mirror Write exactly, since
        /// nothing in the stream marks which byte belongs to which setting.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            CityIndicators = (VisibilitySettingValue)reader.ReadByte();
            DepositIndicators = (VisibilitySettingValue)reader.ReadByte();
            StationIndicators = (VisibilitySettingValue)reader.ReadByte();
            DepotIndicators = (VisibilitySettingValue)reader.ReadByte();
            StorageIndicators = (VisibilitySettingValue)reader.ReadByte();
            DemandIndicators = (VisibilitySettingValue)reader.ReadByte();
            DeviceIndicators = (VisibilitySettingValue)reader.ReadByte();
            WarningIndicators = (VisibilitySettingValue)reader.ReadByte();
            FloatingHints = (VisibilitySettingValue)reader.ReadByte();
            LabIndicators = (VisibilitySettingValue)reader.ReadByte();
            VehicleIndicators = (VisibilitySettingValue)reader.ReadByte();

            // A version-0 stream holds only the eleven bytes above, so both checks fail.
            // WaypointIndicators and OtherIndicators then keep the values they already had, which
            // on a fresh instance are their initializer defaults.
            if (SchemaVersion<VisibilitySettings>.AtLeast(1))
            {
                WaypointIndicators = (VisibilitySettingValue)reader.ReadByte();
            }

            if (SchemaVersion<VisibilitySettings>.AtLeast(2))
            {
                OtherIndicators = (VisibilitySettingValue)reader.ReadByte();
            }
        }

        /// <summary>
        /// Always writes all thirteen bytes, so the output matches the newest schema; each enum
        /// value has to fit in a byte to survive the cast.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteByte((byte)CityIndicators);
            writer.WriteByte((byte)DepositIndicators);
            writer.WriteByte((byte)StationIndicators);
            writer.WriteByte((byte)DepotIndicators);
            writer.WriteByte((byte)StorageIndicators);
            writer.WriteByte((byte)DemandIndicators);
            writer.WriteByte((byte)DeviceIndicators);
            writer.WriteByte((byte)WarningIndicators);
            writer.WriteByte((byte)FloatingHints);
            writer.WriteByte((byte)LabIndicators);
            writer.WriteByte((byte)VehicleIndicators);
            writer.WriteByte((byte)WaypointIndicators);
            writer.WriteByte((byte)OtherIndicators);
        }

        protected override void OnUpdate()
        {
            // XOR with the key check flips Alt in each frame where that check returns true and
            // leaves it unchanged in every other frame.
            Alt ^= LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ToggleAltModeKey);
        }
    }
}

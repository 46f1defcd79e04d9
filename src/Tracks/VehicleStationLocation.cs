/*
 * Binds a destination location to a vehicle station building and keeps whether it serves freight
 * and passengers; neither flag makes it a waypoint. The flags are copied from the station's shared
 * data when the building is set, and on load the schema version decides where they come from.
 * Vehicle registration and the serviced count are forwarded to the station.
 */
using QuateRel.Buildings;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Tracks
{
	[SchemaVersion(2)]
	public class VehicleStationLocation : VehicleDestinationLocation
	{
		public VehicleStationLocation(int id, string name, VehicleStation station, VehicleType vehicleType)
			: base(id, name, station, vehicleType)
		{
		}

		public VehicleStationLocation(StateBinaryReader reader)
			: base(reader)
		{
		}


		public bool Freight { get; private set; }

		public bool Passenger { get; private set; }

		public VehicleStation VehicleStation => Building as VehicleStation;

		public bool Waypoint => !Freight && !Passenger;


		public void OnVehicleStationTaskCompleted()
		{
			VehicleStation.VehiclesServicedCounter.Add(1);
		}

		public void RegisterVehicle(Vehicle vehicle)
		{
			VehicleStation.RegisterVehicle(vehicle);
		}

		/// <summary>
		/// The out value is assigned even when the location is dead; only the return value says
		/// whether it is usable.
		/// </summary>
		public bool TryGetVehicleStation(out VehicleStation vehicleStation)
		{
			vehicleStation = VehicleStation;
			return !IsDead;
		}

		public void UnregisterVehicle(Vehicle vehicle)
		{
			VehicleStation.UnregisterVehicle(vehicle);
		}

		internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			writer.WriteBool(Freight);
			writer.WriteBool(Passenger);
		}

		protected override void Read(StateBinaryReader reader)
		{
			base.Read(reader);

			// ReSharper disable once SwitchStatementMissingSomeCases
			// ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
			switch (SchemaVersion<VehicleStationLocation>.Get())
			{
				// Version 0 stores no flags: they come from the station's shared data, or are both
				// true when there is no station.
				case 0:
					Freight = VehicleStation == null || VehicleStation.SharedData.Freight;
					Passenger = VehicleStation == null || VehicleStation.SharedData.Passenger;
					break;

				case 1:
					var legacyType = _legacyType;
					// Bit 1 means freight and bit 2 means passenger, so a value of 3 gives both.
					Freight = (legacyType & 1) == 1;
					Passenger = (legacyType & 2) == 2;
					break;

				default:
					Freight = reader.ReadBool();
					Passenger = reader.ReadBool();
					break;
			}


			// Only a living location links the station back to itself.
			if (IsDead == false)
			{
				VehicleStation.SetLocation(this);
			}
		}

		protected override void SetBuilding(Building building)
		{
			base.SetBuilding(building);

			// The flags mirror the station's shared data whenever the building is set.
			Freight = VehicleStation.SharedData.Freight;
			Passenger = VehicleStation.SharedData.Passenger;
			LazyManager<VehicleDestinationLocationManager>.Current.OnDestinationBuildingSet(this);
		}

		protected override void SetLocation()
		{
			VehicleStation.SetLocation(this);
		}
	}

	[SchemaVersion(2)]
	internal class VehicleStationLocationManager
	{
	}
}

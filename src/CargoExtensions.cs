/*
 * Converts cargo to and from a surrogate made of plain ids, and reads or writes that surrogate as
 * binary state. Saving goes ToCargoSurrogate then WriteCargoSurrogate. Loading goes
 * ReadCargoSurrogate then ToCargo, which turns station ids back into buildings and asks the route
 * pathfinder for a route. An id of 0 stands for no station in both directions.
 */
using QuateRel.Buildings;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel
{
  public static class CargoExtensions
  {
    public static CargoSurrogate ReadCargoSurrogate(this StateBinaryReader reader)
    {
      var item = reader.ReadAsset<Item>();
      var spawnTime = reader.ReadFloat();
      // Data older than schema 1 has no flag and counts as routed. Newer data reads the flag, so
      // the read order must match WriteCargoSurrogate.
      var isRouted = !SchemaVersion<CargoRoute>.AtLeast(1) || reader.ReadBool();
      if (isRouted)
      {
        // Older data stores an extra int before each station id; it is read and dropped so the
        // stream stays aligned.
        if (SchemaVersion<CargoRoute>.OlderThan(1))
        {
          reader.ReadInt();
        }
        var sourceStationId = reader.ReadInt();
        if (SchemaVersion<CargoRoute>.OlderThan(1))
        {
          reader.ReadInt();
        }
        var targetStationId = reader.ReadInt();
        // Older data stores no index, so the cargo starts at index 1.
        var routeIndex = SchemaVersion<CargoRoute>.AtLeast(1) ? reader.ReadInt() : 1;
        return new CargoSurrogate
        {
          Item = item,
          SpawnTime = spawnTime,
          IsRouted = isRouted,
          SourceStationId = sourceStationId,
          TargetStationId = targetStationId,
          RouteIndex = routeIndex,
        };
      }
      return new CargoSurrogate
      {
        Item = item,
        SpawnTime = spawnTime,
        IsRouted = isRouted,
      };
    }

    public static Cargo ToCargo(this CargoSurrogate cargoSurrogate)
    {
      var item = cargoSurrogate.Item;
      if (!cargoSurrogate.IsRouted)
      {
        return new Cargo
        {
          Item = item,
          SpawnTime = cargoSurrogate.SpawnTime,
        };
      }
      // GetBuilding turns an id of 0 into null.
      var sourceStation = GetBuilding<VehicleStation>(cargoSurrogate.SourceStationId);
      var targetStation = GetBuilding<VehicleStation>(cargoSurrogate.TargetStationId);
      return new Cargo
      {
        Item = item,
        SpawnTime = cargoSurrogate.SpawnTime,
        RouteIndex = cargoSurrogate.RouteIndex,
        Route = LazyManager<CachedRoutePathfinder>.Current.GetDelayedRoute(item, sourceStation, targetStation),
      };
    }

    public static CargoSurrogate ToCargoSurrogate(this Cargo cargo)
    {
      // A null route saves both station ids as 0. RouteIndex is copied either way but is only
      // written when the cargo is routed.
      var isRouted = cargo.Route != null;
      return new CargoSurrogate
      {
        Item = cargo.Item,
        SpawnTime = cargo.SpawnTime,
        IsRouted = isRouted,
        SourceStationId = isRouted ? GetId(cargo.SourceStation) : 0,
        TargetStationId = isRouted ? GetId(cargo.TargetStation) : 0,
        RouteIndex = cargo.RouteIndex,
      };
    }

    public static void WriteCargoSurrogate(this StateBinaryWriter writer, CargoSurrogate passengerSurrogate)
    {
      writer.WriteAsset(passengerSurrogate.Item.AssetId);
      writer.WriteFloat(passengerSurrogate.SpawnTime);
      writer.WriteBool(passengerSurrogate.IsRouted);
      if (passengerSurrogate.IsRouted)
      {
        writer.WriteInt(passengerSurrogate.SourceStationId);
        writer.WriteInt(passengerSurrogate.TargetStationId);
        writer.WriteInt(passengerSurrogate.RouteIndex);
      }
    }

    static TBuilding GetBuilding<TBuilding>(int id) where TBuilding : Building
    {
      return id == 0 ? default : (TBuilding)BuildingManager.Current.FindById(id);
    }

    static int GetId(Building building)
    {
      return building == null ? 0 : building.Id;
    }
  }
}

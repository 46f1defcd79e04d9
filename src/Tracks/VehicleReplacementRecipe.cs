/*
 * Describes how to replace vehicles built as one consist (From) with another consist (To), with
 * its routes, an optional wear threshold and how storages are handled. Replace builds the new
 * vehicle in the old one's depot and carries over its name, driver, schedule and cargo. It then
 * charges the money, updates the counters and sells the old vehicle. GetFromCount and IsCompleted
 * count the real vehicles that the replacement manager maps to this recipe. Read and Write keep a
 * versioned binary layout, and each must stay in the same field order as the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Tracks {
  [SchemaVersion(5)]
  public class VehicleReplacementRecipe : IStateSerializable {
    private readonly List<VehicleRoute> _routes = new List<VehicleRoute>();

    public VehicleReplacementRecipe(
      VehicleConsist from,
      VehicleConsist to,
      IEnumerable<VehicleRoute> routes,
      float? wearThreshold,
      bool ignoreStorages
    ) {
      // Both consists are required. Routes may still hold null entries, which survive saving as id
      // 0.
      From = from ?? throw new ArgumentNullException(nameof (from));
      To = to ?? throw new ArgumentNullException(nameof (to));
      _routes.AddRange(routes);
      // BuyTimeThreshold becomes float.MaxValue only when both consists have the same unit hash
      // and a wear threshold is given. Otherwise it is the current world time.
      bool buySkipped = from.Hash.Units == to.Hash.Units && wearThreshold.HasValue;
      BuyTimeThreshold = buySkipped ? float.MaxValue : LazyManager<TimeManager>.Current.WorldTime;
      WearThreshold = wearThreshold;
      IgnoreStorages = ignoreStorages;
    }

    public VehicleReplacementRecipe(StateBinaryReader reader) => Read(reader);

    public float BuyTimeThreshold { get; private set; }

    public VehicleConsist From { get; private set; }

    public bool IgnoreStorages { get; private set; }

    public bool IsPaused { get; set; }

    public double MoneySpent { get; private set; }

    /// <summary>
    /// Callers get an immutable copy. RoutesInternalCollection hands out the live list instead.
    /// </summary>
    public ImmutableList<VehicleRoute> Routes => _routes.ToImmutableList();

    public VehicleConsist To { get; private set; }

    public int VehiclesReplacedCurrent { get; private set; }

    public int VehiclesReplacedTotal { get; private set; }

    public VehicleType VehicleType => From.VehicleType;

    public float? WearThreshold { get; private set; }

    internal List<VehicleRoute> RoutesInternalCollection => _routes;

    public void Destroy() {
      From.Clear();
      To.Clear();
    }

    public int GetFromCount(out double price) => GetFromCount(true, out price);

    /// <summary>
    /// This is the net cost of one swap: the new consist price minus the old vehicle's price. For
    /// example, 100 − 30 = 70.
    /// </summary>
    public double GetReplacePrice(Vehicle vehicle) => To.GetPrice(false) - vehicle.GetPrice(true);

    public bool IsCompleted() {
      double price;
      // The recipe counts as done once no real vehicle maps to it any more.
      return GetFromCount(false, out price) == 0;
    }

    public void Read(StateBinaryReader reader) {
      // Fields are read in the order Write writes them. Older versions skip fields that did not
      // exist yet, and those fields keep their defaults.
      int version = SchemaVersion<VehicleReplacementRecipe>.Get();
      if (version >= 2) BuyTimeThreshold = reader.ReadFloat(); else BuyTimeThreshold = LazyManager<TimeManager>.Current.WorldTime;
      From = new VehicleConsist(reader);
      To = new VehicleConsist(reader);
      if (version >= 1) IsPaused = reader.ReadBool();
      MoneySpent = reader.ReadDouble();
      VehiclesReplacedTotal = reader.ReadInt();
      VehiclesReplacedCurrent = reader.ReadInt();
      reader.ReadArray(r => {
        int routeId = reader.ReadInt();
        // Id 0 stands for a null route, so a null entry is added to keep the list's positions.
        if (routeId == 0) {
          _routes.Add(null);
          return;
        }
        if (version < 5) {
          // Before version 5, a route id that can't be found is logged and dropped. From version 5
          // on, the exception is not caught here.
          try {
            VehicleRoute vehicleRoute = LazyManager<VehicleRouteManager>.Current.FindById(routeId);
            _routes.Add(vehicleRoute);
          }
          catch (ArgumentException ex) {
            Debug.LogWarning(ex.Message);
          }
        } else {
          VehicleRoute vehicleRoute = LazyManager<VehicleRouteManager>.Current.FindById(routeId);
          _routes.Add(vehicleRoute);
        }
      });
      // Versions below 3 stop here, so WearThreshold stays null and IgnoreStorages stays false.
      if (version < 3) return;
      WearThreshold = reader.ReadNullableFloat();
      // The bool is read only from version 4 on, because && short-circuits.
      IgnoreStorages = version >= 4 && reader.ReadBool();
    }

    public Vehicle Replace(Vehicle vehicle) {
      VehicleDepot depot = vehicle.Depot;
      VehicleUnit.CloneOptions cloneOptions = IgnoreStorages ? VehicleUnit.CloneOptions.None : VehicleUnit.CloneOptions.Storage;
      Vehicle newVehicle = vehicle.Depot.CreateVehicle();
      newVehicle.Name = vehicle.Name;
      newVehicle.Driver = vehicle.Driver;
      VehicleConsist to = To;
      newVehicle.CopyConsistFrom(to, cloneOptions, false);
      // When storages were not cloned with the consist, units get storages that match the old
      // vehicle's storages, so the cargo below has somewhere to go.
      if (!cloneOptions.HasFlag(VehicleUnit.CloneOptions.Storage)) TryCopyStorages(vehicle, newVehicle);
      newVehicle.CopyScheduleFrom(vehicle);
      newVehicle.CopyScheduleTaskIndexFrom(vehicle);
      // Cargo is moved before the old vehicle is sold below.
      TryMoveStorageContents(vehicle, newVehicle);
      depot.AddVehicle(newVehicle, false, false);
      LazyManager<VehicleManager>.Current.RaiseBoughtEvent(newVehicle);
      // The company pays the full price of the new vehicle. MoneySpent and the hint use only the
      // net replace price.
      Company.Current.AddMoney(-newVehicle.GetPrice(false), BudgetItem.Vehicles);
      double replacePrice = GetReplacePrice(vehicle);
      MoneySpent += replacePrice;
      ++VehiclesReplacedTotal;
      ++VehiclesReplacedCurrent;
      // The depot was captured before the sale, so it is still usable for the hint.
      depot.SellVehicle(vehicle);
      FloatingHint.ShowMoneyHint(-replacePrice, depot.HintPosition, S.ReplacementHintReason);
      return newVehicle;
    }

    public void Write(StateBinaryWriter writer) {
      writer.WriteFloat(BuyTimeThreshold);
      From.Write(writer);
      To.Write(writer);
      writer.WriteBool(IsPaused);
      writer.WriteDouble(MoneySpent);
      writer.WriteInt(VehiclesReplacedTotal);
      writer.WriteInt(VehiclesReplacedCurrent);
      // A null route is written as id 0, which Read turns back into null.
      writer.WriteArray(_routes, (w, x) => w.WriteInt(x?.Id ?? 0));
      writer.WriteNullableFloat(WearThreshold);
      writer.WriteBool(IgnoreStorages);
    }

    /// <summary>
    /// Counts real vehicles whose recipe is this instance. If nothing matches or calcPrice is
    /// false, price is 0.
    /// </summary>
    private int GetFromCount(bool calcPrice, out double price) {
      int count = 0;
      double? minPrice = new double?();
      ImmutableList<Vehicle> vehicles = LazyManager<VehicleManager>.Current.GetAll(VehicleType);
      for (int index = 0; index < vehicles.Count; ++index) {
        Vehicle vehicle = vehicles[index];
        if (vehicle.IsReal && MatchesFrom(vehicle)) {
          ++count;
          // Each matching vehicle offers the same From price, so the minimum is simply that price.
          if (calcPrice) minPrice = new double?(Math.Min(minPrice ?? double.MaxValue, From.GetPrice(true)));
        }
      }
      price = minPrice ?? 0.0;
      return count;
    }

    private bool MatchesFrom(Vehicle vehicle) {
      VehicleReplacementRecipe recipe;
      // Matching is by reference to this recipe, not by comparing consists.
      return LazyManager<VehicleReplacementManager>.Current.TryGetRecipe(vehicle, out recipe) && recipe == this;
    }

    private void TryCopyStorages(Vehicle source, Vehicle target) {
      List<Storage> list = source.Units.ToList().Select(x => x.Storage).Where(x => x != null).ToList();
      var units = target.Units;
      foreach (Storage storage in list) {
        for (int index = 0; index < units.Count; ++index) {
          VehicleUnit vehicleUnit = units[index];
          // Each old storage fills at most one empty unit, the first one that can take its item.
          // If no unit can, that storage is skipped.
          if (vehicleUnit.Storage == null && TrySetStorage(vehicleUnit, storage.Item)) break;
        }
      }
    }

    private void TryMoveStorageContents(Vehicle source, Vehicle target) {
      List<Storage> list = source.Units.ToList().Select(x => x.Storage).Where(x => x != null).ToList();
      var units = target.Units;
      foreach (Storage storage in list) {
        for (int index = 0; index < units.Count; ++index) {
          // Stops walking units once the source storage is empty, so one source can spread over
          // several units.
          if (storage.Count == 0) break;
          VehicleUnit vehicleUnit = units[index];
          // Units that already have a storage, or can be given one, receive the contents.
          if (vehicleUnit.Storage != null || TrySetStorage(vehicleUnit, storage.Item)) storage.TryMoveContents(vehicleUnit.Storage);
        }
      }
    }

    private bool TrySetStorage(VehicleUnit vehicleUnit, Item item) {
      Storage storage;
      // Looks up a storage template by the unit's asset and the item. If there is none, the unit
      // is left unchanged. Otherwise the unit gets its own instance and is marked as not
      // refitable.
      if (!LazyManager<StorageManager>.Current.TryGetStorage(vehicleUnit.SharedData.AssetId, item, out storage)) return false;
      vehicleUnit.Storage = storage.Instantiate();
      vehicleUnit.Refitable = false;
      return true;
    }
  }
}

using System.Linq;
using QuateRel.Buildings;
using QuateRel.Generators.Cargo;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class PassengersTests
	{
		[Fact]
		public void ABusBetweenTwoCitiesPassengerStationsCarriesPassengersAndIsPaid()
		{
			// The tutorial world, as the README's bus run builds it: a bus station beside Dunmore's
			// houses and one beside Pinehurst's, a road between them and a garage beside the road.
			Engine.NewGame("tutorial");
			Build("base/passenger.roadstation", 36, 74, BuildingRotation.Rotate90);
			Build("base/passenger.roadstation", 62, 74, BuildingRotation.Rotate90);
			UIManager.Current.SetTool(new RoadBuilderTool(Manager<AssetLibrary>.Current.GetAll<Road>().First()));
			Engine.Click(Engine.Ground(40, 74), Engine.Ground(50, 74));
			Engine.Click(Engine.Ground(60, 74), Engine.Ground(50, 74));
			UIManager.Current.SetTool(null);
			Build("base/old.roaddepot", 53f, 77.1f, BuildingRotation.Rotate0);
			var stations = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RoadStation>().OrderBy(x => x.Position.X).ToList();
			Assert.Equal(new[] { "Dunmore", "Pinehurst" }, stations.Select(x => x.ClosestCity.Name));
			Assert.All(stations, x => Assert.NotNull(x.VirtualWarehouse));

			// A bus bought at the garage, refitted to passengers as its window's refit picker does (else it
			// takes the first item it is offered, mail or passengers, for good), that unloads and then loads
			// at both stops (TRANSFER).
			RoadDepot depot = LazyManager<BuildingManager>.Current.GetAll().OfType<RoadDepot>().Single();
			Vehicle bus = Engine.Buy(depot, Manager<AssetLibrary>.Current.Get<CarRecipe>("base/bus.carrecipe"));
			Assert.True(LazyManager<StorageManager>.Current.TryGetStorage(bus.Units[0].AssetId, VirtualWarehouse.PassengerItem.AssetId, out Storage passengers));
			StorageHelper.Set(bus.Units[0], false, passengers);
			foreach (RoadStation station in stations)
			{
				var task = new VehicleStationTask(bus);
				task.SetDestination(new VehicleStationDestination(station.Location, null), false);
				task.AddSubTask(new UnloadTask(task));
				task.AddSubTask(new LoadTask(task));
				bus.Schedule.AddTask(task, null);
			}
			bus.IsEnabled = true;

			// Passengers spawn at the stations with a house of the other city as their target; the
			// bus takes them there, the company is paid for them (its month's passengers and mail income)
			// and the city counts them arrived.
			LazyManager<TimeManager>.Current.TimeScale = 8f;
			Engine.RunFrames(() => bus.Units[0].Storage?.Count > 0, 60 * 60);
			Engine.RunFrames(() => Company.Current.CurrentBudgetPeriod.Get(BudgetItem.PassengerTransportation) > 0, 60 * 60);
			Assert.Contains(stations, x => x.ClosestCity.PassengersArrivedCounter.Sum() > 0);
		}

		[Fact]
		public void AStationSpawnsItsMonthlyCountOfPassengersInAMonth()
		{
			// A bus station's passenger storage set to 30 a month, as its warehouse handler sets it, run
			// for one game month (900 s), counting the spawns.
			Engine.NewGame("tutorial");
			Build("base/passenger.roadstation", 36, 74, BuildingRotation.Rotate90);
			RoadStation station = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RoadStation>().Single();
			var storage = new CountingStorage(station, VirtualWarehouse.PassengerItem);
			var handler = new CargoStorageHandler(storage) { CountPerMonth = 30 };
			LazyManager<TimeManager>.Current.TimeScale = 60f;
			double end = LazyManager<TimeManager>.Current.WorldTimeAsDouble + 900;
			Engine.RunFrames(() =>
			{
				handler.Invalidate();
				return LazyManager<TimeManager>.Current.WorldTimeAsDouble >= end;
			}, 60 * 60);
			Assert.InRange(storage.Spawned, 27, 33);
		}

		private class CountingStorage : VirtualCargoStorage
		{
			public int Spawned;

			public CountingStorage(StorageNetworkBuilding building, Item item) : base(building, item)
			{
			}

			public override bool TrySpawnCargo(Cargo cargo)
			{
				Spawned++;
				return true;
			}
		}

		[Fact]
		public void PassengersWhoseSourceStationIsGoneFinishTheirRouteAtTheirTarget()
		{
			// Passengers read back from a save after their source station was removed have no source
			// station; reaching their target station they finish their route there.
			Engine.NewGame("tutorial");
			Build("base/passenger.roadstation", 62, 74, BuildingRotation.Rotate90);
			RoadStation station = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RoadStation>().Single();
			Item item = VirtualWarehouse.PassengerItem;
			IVirtualStorage storage = station.VirtualWarehouse.GetStorage(item);
			storage.AddCargo(new Cargo(item) { Route = new CargoRoute(item, null, station) });
			Assert.Equal(0, storage.Count);
		}

		/// <summary>The builder tool of one recipe, as its builder window starts it, clicked on the ground at X Z (a fraction puts the pointer that far into the voxel, as the README's `point` does).</summary>
		private static void Build(string uri, float x, float z, BuildingRotation rotation)
		{
			Engine.Build(LazyManager<BuildingRecipeManager>.Current.Get(Manager<AssetLibrary>.Current.GetAssetId(uri)), rotation, Engine.Ground(x, z));
			Assert.Null(UIManager.Current.Tool);
		}
	}
}

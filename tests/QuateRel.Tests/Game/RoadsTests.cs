using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tools.Builder;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class RoadsTests
	{
		[Fact]
		public void ATruckFromTheGarageCarriesCoalFromTheMineToTheShopAndTheCompanyIsPaid()
		{
			Engine.NewGame("tutorial");
			Region home = Manager<RegionManager>.Current.HomeRegion;
			Xyz deposit = home.Deposits[0].Position;
			Store shop = home.Cities.SelectMany(x => x.GetBuildings()).OfType<Store>()
				.Where(x => x.Demand?.Item == home.Deposits[0].Item).OrderBy(x => Xyz.Distance(x.Position, deposit)).First();
			int x0 = deposit.X - 1, z = deposit.Z, x1 = shop.Position.X - 12;

			// As the builder windows start them: the mine on the deposit, a station east of it and one
			// west of the shop, a road between them, a garage beside the road.
			Build<MineRecipe>(x0, z - 1, BuildingRotation.Rotate0);
			Build<RoadStationRecipe>(x0 + 4, z - 1, BuildingRotation.Rotate90);
			Build<RoadStationRecipe>(x1, z - 1, BuildingRotation.Rotate90);
			UIManager.Current.SetTool(new RoadBuilderTool(Manager<AssetLibrary>.Current.GetAll<Road>().First()));
			Engine.Click(Engine.Ground(x0 + 9, z), Engine.Ground((x0 + x1) / 2, z));
			Engine.Click(Engine.Ground(x1 - 1, z), Engine.Ground((x0 + x1) / 2, z));
			UIManager.Current.SetTool(null);
			Build<RoadDepotRecipe>((x0 + x1) / 2, z + 3, BuildingRotation.Rotate0);
			var stations = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RoadStation>().OrderBy(x => x.Position.X).ToList();
			Assert.Contains(LazyManager<StorageNetworkManager>.Current.GetSourceNodes(stations[0]), x => x is Mine);
			Assert.Contains(LazyManager<StorageNetworkManager>.Current.GetTargetNodes(stations[1]), x => ReferenceEquals(x, shop));

			// Bought as the garage's buy window does, given the stops as the schedule tab adds them.
			RoadDepot depot = LazyManager<BuildingManager>.Current.GetAll().OfType<RoadDepot>().Single();
			Vehicle truck = Engine.Buy(depot, Manager<AssetLibrary>.Current.Get<CarRecipe>("base/truck.carrecipe"));
			Engine.LoadAndUnload(truck, stations[0], stations[1]);

			// It drives to the mine's station, loads, drives to the shop's and unloads; the shop pays.
			Engine.RunFrames(() => truck.Units[0].Storage?.Count > 0, 60 * 60);
			double money = Company.Current.Money;
			Engine.RunFrames(() => Company.Current.CurrentBudgetPeriod.Get(BudgetItem.Trade) > 0, 60 * 60);
			Assert.True(truck.VehicleStation == stations[1]);
			Assert.True(Company.Current.Money > money);
			Engine.RunFrames(() => truck.Schedule.TaskIndex == 0, 60 * 30);
		}

		[Fact]
		public void ARoadDraggedOverWaterIsRefusedAndCostsNothing()
		{
			Engine.NewGame("ocean");
			WorldManager world = Manager<WorldManager>.Current;
			RegionManager regions = Manager<RegionManager>.Current;
			// A lake cell of the home region, the ground around it unlocked for a road across.
			Xz lake = Enumerable.Range(-60, 300).SelectMany(x => Enumerable.Range(-60, 300).Select(z => new Xz(x, z)))
				.First(x => world.GetVoxel(world.GetSurface(x)).IsLiquid
					&& Enumerable.Range(-9, 19).All(dx => Enumerable.Range(-2, 5).All(dz => regions.IsUnlocked(x + new Xz(dx, dz)))));
			double money = Company.Current.Money;

			UIManager.Current.SetTool(new RoadBuilderTool(Manager<AssetLibrary>.Current.GetAll<Road>().First()));
			Engine.Click(Engine.Ground(lake.X + 7, lake.Z), Engine.Ground(lake.X, lake.Z));
			Engine.Click(Engine.Ground(lake.X - 7, lake.Z), Engine.Ground(lake.X, lake.Z));

			Assert.Empty(LazyManager<BuildingManager>.Current.GetAll(Company.Current).ToList().OfType<Road>());
			Assert.Equal(money, Company.Current.Money);
		}

		/// <summary>Built with the builder tool, which closes once it has built.</summary>
		private static void Build<TRecipe>(int x, int z, BuildingRotation rotation) where TRecipe : BuildingRecipe
		{
			Engine.Build<TRecipe>(x, z, rotation);
			Assert.Null(UIManager.Current.Tool);
		}
	}
}

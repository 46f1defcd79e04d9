using System.Collections.Generic;
using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Notifications;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tools.Builder;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class FleetTests
	{
		[Fact]
		public void AWornVanIsServicedAtTheGarageAndReplacedByATruck()
		{
			Engine.NewGame("tutorial");
			Region home = Manager<RegionManager>.Current.HomeRegion;
			Xyz deposit = home.Deposits[0].Position;
			// East of the deposit: a city road runs north from z + 22 just west of it.
			int x0 = deposit.X + 4, z = deposit.Z, z1 = z + 24;

			// Two road stations joined by a road with a garage beside it, built with the builder tools.
			Engine.Build<RoadStationRecipe>(x0, z + 3, BuildingRotation.Rotate0);
			Engine.Build<RoadStationRecipe>(x0, z1, BuildingRotation.Rotate0);
			UIManager.Current.SetTool(new RoadBuilderTool(Manager<AssetLibrary>.Current.GetAll<Road>().First()));
			Engine.Click(Engine.Ground(x0 + 1, z + 8), Engine.Ground(x0 + 1, (z + z1) / 2));
			Engine.Click(Engine.Ground(x0 + 1, z1 - 1), Engine.Ground(x0 + 1, (z + z1) / 2));
			UIManager.Current.SetTool(null);
			Engine.Build<RoadDepotRecipe>(x0 + 4, (z + z1) / 2, BuildingRotation.Rotate90);
			var stations = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RoadStation>().OrderBy(x => x.Position.Z).ToList();

			// A van bought at the garage that drives between the stations.
			RoadDepot depot = LazyManager<BuildingManager>.Current.GetAll().OfType<RoadDepot>().Single();
			Vehicle van = Buy(depot, "Van");
			foreach (RoadStation station in stations)
			{
				var task = new VehicleStationTask(van);
				task.SetDestination(new VehicleStationDestination(station.Location, null), false);
				van.Schedule.AddTask(task, null);
			}
			van.IsEnabled = true;
			Engine.RunFrames(() => !van.IsInDepot, 60 * 10);

			// Worn past its service interval, it has less power, and after its next stop it drives
			// to the garage, is serviced there (paid) and goes back to work.
			VehicleUnit unit = van.Units[0];
			float power = van.AvailablePower;
			unit.AddWear(unit.ServiceInterval * 1.7f);
			Assert.True(van.RequiresService());
			Assert.True(van.AvailablePower < power);
			double money = Company.Current.Money;
			Engine.RunFrames(() => unit.ServiceCounter.Lifetime > 0, 60 * 120);
			Assert.Equal(0f, unit.WearTime);
			Assert.True(Company.Current.Money < money);
			Assert.True(unit.Wear > 0f);
			Engine.RunFrames(() => !van.IsInDepot && van.IsEnabled, 60 * 10);

			// Replaced by a truck: the van drives to the garage, the truck takes its name and
			// schedule there and goes to work, and the completed replacement is notified.
			Vehicle model = Buy(depot, "Truck");
			var to = new VehicleConsist(model.Consist, VehicleUnit.CloneOptions.Storage);
			depot.SellVehicle(model);
			LazyManager<VehicleReplacementManager>.Current.Create(new VehicleConsist(van.Consist, VehicleUnit.CloneOptions.Storage), to, new List<VehicleRoute> { null }, null, false);
			Engine.RunFrames(() => !van.IsReal, 60 * 120);
			Vehicle truck = LazyManager<VehicleManager>.Current.GetAll().Single(x => x.IsReal);
			Assert.Equal(van.Name, truck.Name);
			Assert.Equal(to.Hash.Units, truck.Consist.Hash.Units);
			Assert.Equal(2, truck.Schedule.GetTasks().Count);
			Engine.RunFrames(() => !truck.IsInDepot && truck.IsEnabled, 60 * 10);
			Assert.Empty(LazyManager<VehicleReplacementManager>.Current.GetAll());
			Assert.Contains(Manager<NotificationManager>.Current.GetAll(), x => x.Action is VehicleReplacementCompletedNotificationAction);
		}

		/// <summary>Bought as the garage's buy window does.</summary>
		private static Vehicle Buy(RoadDepot depot, string name)
		{
			return Engine.Buy(depot, LazyManager<VehicleRecipeManager>.Current.GetAll<CarRecipe>().First(x => (string)x.DisplayName == name));
		}
	}
}

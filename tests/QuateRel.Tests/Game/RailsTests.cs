using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tools;
using QuateRel.Tools.Builder;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class RailsTests
	{
		[Fact]
		public void ATrainOnALoopWithSignalsCarriesCoalAndIsPaidASecondOneHoldsAtTheRedSignalAndAnElectricOneRunsOnceElectrified()
		{
			// The tutorial world: a coal deposit at 26 45 on flat ground, a shop that takes coal at 74 50.
			Engine.NewGame("tutorial");
			Xyz deposit = Manager<RegionManager>.Current.HomeRegion.Deposits[0].Position;
			Build<MineRecipe>(deposit.X - 1, deposit.Z - 1, BuildingRotation.Rotate0);
			Build<RailStationRecipe>(16, 39, BuildingRotation.Rotate0);
			Build<RailStationRecipe>(53, 41, BuildingRotation.Rotate0);

			// A loop laid with the rail tool: north from the mine's station, then east and south into the
			// shop's, then west and north again into the mine's; the depot joins it from the south.
			Rail rail = Manager<AssetLibrary>.Current.GetAll<Rail>().First();
			Lay(rail, 17.2f, 54.2f, 17.1f, 60.1f, 22.3f, 64.1f, 50.3f, 64.1f, 54.1f, 54.7f);
			Lay(rail, 54.2f, 38.8f, 54.1f, 37.1f, 21.3f, 33.1f, 17.1f, 38.3f);
			Build<RailDepotRecipe>(29, 25, BuildingRotation.Rotate180);
			Lay(rail, 30.2f, 29.2f, 30.1f, 29.4f, 24.3f, 33.1f);
			Assert.All(LazyManager<BuildingManager>.Current.GetAll().OfType<Rail>().Where(x => x.Parent == null), x => Assert.True(x.Joints.All(j => j.IsConnected)));

			// Five signals split it into blocks: before the shop's station and four on the south side.
			RailSignal signal = Manager<AssetLibrary>.Current.GetAll<RailSignal>().First(x => x.GetType() == typeof(BlockRailSignal));
			UIManager.Current.SetTool(new RailSignalBuilderTool(signal));
			Click(Corner(17.72f, 57.5f));
			Click(Corner(47.5f, 33.72f));
			Click(Corner(42.5f, 33.72f));
			Click(Corner(36.5f, 33.72f));
			Click(Corner(23.5f, 33.72f));
			UIManager.Current.SetTool(null);
			RailSignal beforeShop = Object.FindObjectsByType<RailSignal>(FindObjectsSortMode.None).Single(x => x.Connection.Track.Position == new Xyz(16, 3, 57));
			Assert.Equal(5, Object.FindObjectsByType<RailSignal>(FindObjectsSortMode.None).Length);

			var stations = LazyManager<StorageBuildingManager>.Current.GetAll().OfType<RailStation>().OrderBy(x => x.Position.Z).ToList();
			RailDepot depot = LazyManager<BuildingManager>.Current.GetAll().OfType<RailDepot>().Single();
			Vehicle first = Buy(depot, stations[0], stations[1]);
			Engine.RunFrames(() => first.Units.Any(x => x.Storage?.Count > 0), 60 * 60);
			double money = Company.Current.Money;
			Engine.RunFrames(() => Company.Current.CurrentBudgetPeriod.Get(BudgetItem.Trade) > 0, 60 * 60);
			Assert.Same(stations[1], first.VehicleStation);
			Assert.True(Company.Current.Money > money);

			// Switched off in the shop's station, the first train holds the block there; the second
			// loads at the mine and waits at the signal before it, red until the first leaves.
			first.IsEnabled = false;
			Vehicle second = Buy(depot, stations[0], stations[1]);
			Engine.RunFrames(() => second.IsWaitingForOpenSignal, 60 * 90);
			Assert.Equal(RailSignalState.Red, beforeShop.GetState());
			Assert.Contains(second.Units, x => x.Storage?.Count > 0);
			first.IsEnabled = true;
			Engine.RunFrames(() => second.VehicleStation == stations[1], 60 * 60);

			// An electric locomotive has no power on bare track; once the rails are electrified (as the
			// electrification tool sets them), it sets off.
			Vehicle third = Buy(depot, stations[0], stations[1], "base/electric.trainrecipe");
			Engine.RunFrames(600);
			Assert.False(third.IsPowered);
			Assert.Equal(0f, third.Velocity);
			foreach (Rail electrified in LazyManager<BuildingManager>.Current.GetAll().OfType<Rail>())
			{
				electrified.ElectrificationMode = RailElectrificationMode.Right;
			}
			HeadlessHost.RunFrame(1f / 60f);
			Assert.True(third.IsPowered);
			Engine.RunFrames(() => third.Velocity > 0f, 60 * 60);
		}

		/// <summary>As the depot's buy window and the schedule tab do: a locomotive and a coal wagon, loading at one station and unloading at the other.</summary>
		private static Vehicle Buy(RailDepot depot, VehicleStation from, VehicleStation to, string locomotive = "base/steam.trainrecipe")
		{
			Vehicle train = Engine.Buy(depot, Manager<AssetLibrary>.Current.Get<TrainRecipe>(locomotive), Manager<AssetLibrary>.Current.Get<TrainRecipe>("base/coal_wagon.trainrecipe"));
			Engine.LoadAndUnload(train, from, to);
			return train;
		}

		/// <summary>The rail tool: a click at the first point picks the origin, each next click lays track to it.</summary>
		private static void Lay(Rail rail, params float[] xz)
		{
			UIManager.Current.SetTool(new RailBuilderTool(rail));
			for (int i = 0; i < xz.Length; i += 2)
			{
				Click(Corner(xz[i], xz[i + 1]));
			}
			UIManager.Current.SetTool(null);
		}

		private static void Build<TRecipe>(int x, int z, BuildingRotation rotation) where TRecipe : BuildingRecipe
		{
			TRecipe recipe = LazyManager<BuildingRecipeManager>.Current.GetAll().OfType<TRecipe>().First();
			BuilderTool tool = LazyManager<BuilderToolManager>.Current.GetTool(recipe);
			UIManager.Current.SetTool(tool);
			tool.Rotation = rotation;
			Xyz size = recipe.Building.GetSize(rotation);
			Click(Corner(x + size.X / 2f, z + size.Z / 2f));
			Assert.Null(UIManager.Current.Tool);
		}

		/// <summary>The top of the ground at X Z (a point on it, not a voxel's centre).</summary>
		private static Vector3 Corner(float x, float z)
		{
			return new Vector3(x, Manager<WorldManager>.Current.GetHeight(new Xz(Mathf.FloorToInt(x), Mathf.FloorToInt(z))) + 1, z);
		}

		/// <summary>The pointer moved off and back onto a spot, the camera on the layout's middle, then a click there.</summary>
		private static void Click(Vector3 at)
		{
			GameCameraView.Current.SetTarget(Corner(35, 45), false);
			HeadlessHost.SetMousePosition(Vector2.zero);
			HeadlessHost.RunFrame(1f / 60f);
			Engine.Click(at);
		}
	}
}

using System.Linq;
using QuateRel.Buildings;
using QuateRel.Deposits;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tools.Builder;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Production
{
	[Collection("Engine")]
	public class ProductionTests
	{
		[Fact]
		public void AMineAConveyorAndAFactoryTurnCoalIntoGoods()
		{
			Engine.NewGame("08p2flqmet", allResearchCompleted: true);
			// A coal mine on the home region's deposit, its output connector south of it, a
			// factory turned to take the belt from the north, belts between them and out of it.
			Deposit deposit = Manager<DepositManager>.Current.GetAll().First(x => Manager<RegionManager>.Current.IsUnlocked(x.Position));
			var mine = Build<Mine>("base/coal.mine", deposit.Position.X, deposit.Position.Z, BuildingRotation.Rotate0);
			Assert.Same(deposit, mine.Deposit);
			var connector = Build<ConveyorConnector>("base/regular.conveyorconnector", mine.Position.X, mine.Position.Z - 1, BuildingRotation.Rotate0);
			Assert.Same(mine, connector.StorageBuilding);
			int x = connector.Position.X, z = connector.Position.Z;
			var factory = Build<Device>("base/factory.device", x, z - 8, BuildingRotation.Rotate180);
			BuildConveyor(x, z, z - 6);
			BuildConveyor(x, z - 10, z - 14);
			// With no recipe picked the factory takes nothing: the coal waits at the end of its belt.
			Engine.RunFrames(() => factory.SpawnConnections[0].GetItem() == deposit.Item, 60 * 60);
			Assert.Equal(DeviceState.NoRecipe, factory.State);

			factory.Recipe = Manager<RecipeManager>.Current.GetRecipes(factory.SharedData.RecipeTarget).Single();
			Engine.RunFrames(() => factory.ItemsProducedCounter.Lifetime >= 2, 60 * 90);
			Assert.True(mine.ResourcesMinedCounter.Lifetime > ((ItemStorage) mine.Storage).Count, "the mine sent no coal");
		}

		[Fact]
		public void AFilterPassesOnlyItsItemAndABufferHoldsWhatItsBeltCannotTake()
		{
			Engine.NewGame("08p2flqmet", allResearchCompleted: true);
			// Coal from a mine's connector into a filter, on out of it into a buffer whose own
			// output ends at once.
			Deposit deposit = Manager<DepositManager>.Current.GetAll().First(x => Manager<RegionManager>.Current.IsUnlocked(x.Position));
			var mine = Build<Mine>("base/coal.mine", deposit.Position.X, deposit.Position.Z, BuildingRotation.Rotate0);
			var connector = Build<ConveyorConnector>("base/regular.conveyorconnector", mine.Position.X, mine.Position.Z - 1, BuildingRotation.Rotate0);
			int x = connector.Position.X, z = connector.Position.Z;
			var filter = Build<ConveyorFilter>("base/regular.conveyorfilter", x, z - 1, BuildingRotation.Rotate180);
			var buffer = Build<ConveyorBuffer>("base/regular.conveyorbuffer", x, z - 3, BuildingRotation.Rotate180);
			Item coal = deposit.Item;
			Item goods = Manager<AssetLibrary>.Current.Get<Item>("base/goods.item");

			// Set to goods, the filter sends the coal out of its side, none on to the buffer.
			filter.Filter = goods;
			Engine.RunFrames(() => filter.SpawnConnections[2].InnerConnection.GetItem() == coal, 60 * 30);
			Assert.Null(buffer.Storage);

			// Set to coal, it passes the coal on; the buffer keeps what its short belt can't take.
			filter.Filter = coal;
			Engine.RunFrames(() => buffer.Storage != null && buffer.Storage.Count >= 3, 60 * 60);
			Assert.Equal(coal, buffer.Item);
		}

		[Fact]
		public void TheDeviceWindowsOverviewShowsARecipePickedAfterTheStatsTabWasOpened()
		{
			Engine.NewGame("08p2flqmet", allResearchCompleted: true);
			Deposit deposit = Manager<DepositManager>.Current.GetAll().First(x => Manager<RegionManager>.Current.IsUnlocked(x.Position));
			var factory = Build<Device>("base/factory.device", deposit.Position.X, deposit.Position.Z - 9, BuildingRotation.Rotate180);
			UIManager.Current.SetTool(null);
			DeviceWindow window = DeviceWindow.ShowUnique(factory);
			HeadlessHost.RunFrame(1f / 60f);
			window.SelectedTab = 1;
			HeadlessHost.RunFrame(1f / 60f);
			window.SelectedTab = 0;
			HeadlessHost.RunFrame(1f / 60f);

			factory.Recipe = Manager<RecipeManager>.Current.GetRecipes(factory.SharedData.RecipeTarget).Single();
			HeadlessHost.RunFrame(1f / 60f);
			Transform overview = window.GetComponentsInChildren<DeviceWindowOverviewTab>(true).Single().transform;
			Assert.True(overview.Find("Container/Body").gameObject.activeSelf, "the overview still shows no recipe");
			Assert.False(overview.Find("Container/Placeholder").gameObject.activeSelf);
		}

		[Fact]
		public void ASavedMineLoadsOnItsDeposit()
		{
			Engine.NewGame("08p2flqmet", allResearchCompleted: true);
			Deposit deposit = Manager<DepositManager>.Current.GetAll().First(x => Manager<RegionManager>.Current.IsUnlocked(x.Position));
			var mine = Build<Mine>("base/coal.mine", deposit.Position.X, deposit.Position.Z, BuildingRotation.Rotate0);
			ExtendedSaveMetadata save = SaveManager.Save("Mine on a deposit");
			try
			{
				// The save holds the buildings before the deposits.
				SceneController game = SceneController.Current;
				LoadGameHelper.TryLoad(save);
				Engine.RunFrames(() => SceneController.Current != game && SceneController.Current is GameController && SceneController.Current.Loaded, 2000);
				HeadlessHost.RunFrame(1f / 60f);
				Mine loaded = LazyManager<BuildingManager>.Current.GetAll<Mine>().Single();
				Assert.Equal(deposit.Id, loaded.Deposit.Id);
			}
			finally
			{
				System.IO.File.Delete(System.IO.Path.Combine(SaveManager.SavesDirectory, save.Filename));
			}
		}

		// Points the mouse at the top of the ground at x, z and clicks there.
		private static void Click(int x, int z)
		{
			int y = Manager<WorldManager>.Current.GetHeight(new Xz(x, z));
			Engine.Click(new Vector3(x + 0.5f, y + 0.99f, z + 0.5f));
		}

		// The builder tool of the asset's recipe, as its builder window starts it.
		private static T Build<T>(string uri, int x, int z, BuildingRotation rotation) where T : Building
		{
			int count = LazyManager<BuildingManager>.Current.GetAll<T>().Count;
			BuildingRecipe recipe = LazyManager<BuildingRecipeManager>.Current.GetAll().First(r => r.Building.name == uri);
			BuilderTool tool = LazyManager<BuilderToolManager>.Current.GetTool(recipe);
			UIManager.Current.SetTool(tool);
			tool.Rotation = rotation;
			Click(x, z);
			Assert.Equal(count + 1, LazyManager<BuildingManager>.Current.GetAll<T>().Count);
			return LazyManager<BuildingManager>.Current.GetAll<T>().Last();
		}

		// A conveyor along x from z1 to z2, clicked at both ends as the conveyor builder takes it.
		private static void BuildConveyor(int x, int z1, int z2)
		{
			var asset = (Conveyor) LazyManager<BuildingRecipeManager>.Current.GetAll().First(r => r.Building.name == "base/regular.conveyor").Building;
			UIManager.Current.SetTool(new ConveyorBuilderTool(asset));
			int count = LazyManager<BuildingManager>.Current.GetAll<Conveyor>().Count;
			Click(x, z1);
			Click(x, z2);
			UIManager.Current.SetTool(null);
			Assert.True(LazyManager<BuildingManager>.Current.GetAll<Conveyor>().Count > count, "no conveyor built");
		}
	}
}

using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Researches;
using QuateRel.SceneControl;
using QuateRel.UI;
using Xunit;

namespace QuateRel.Tests.Research
{
	[Collection("Engine")]
	public class LabTests
	{
		[Fact]
		public void ALabFedByAMineCompletesItsResearchAndTheFactoryUnlocks()
		{
			Engine.LoadScene("MainMenu", () => SceneController.Current != null && SceneController.Current.Loaded);
			WorldSettings settings = WorldSettings.PreFilled();
			settings.RegionSizeDifficulty = Difficulty.VeryEasy;
			GameSettingsWindow.ShowFor(settings, true);
			SaveManager.StartNewGame("GameScene", settings);
			Engine.RunFrames(() => SceneController.Current is GameController && SceneController.Current.Loaded, 2000);

			var research = Manager<AssetLibrary>.Current.Get<Researches.Research>("base/manufacturing.research");
			var recipes = LazyManager<BuildingRecipeManager>.Current.GetAll().ToList();
			var factory = recipes.Single(x => x.Building.AssetId == Manager<AssetLibrary>.Current.GetAssetId("base/factory.device"));
			Assert.False(factory.IsUnlocked);

			// A coal mine on the home region's deposit and a lab beside it, as the builder tool builds them.
			var deposit = Manager<RegionManager>.Current.HomeRegion.Deposits[0];
			var position = deposit.GetSurfacePosition();
			var mine = Build(recipes, "base/coal.mine", position);
			var lab = (Lab)Build(recipes, "base/research.lab", position + new Xyz(4, 0, 0));
			Assert.Equal(LabState.Idle, lab.State);

			// With no research the lab stays idle; picked, it waits for coal, researches a day at a time.
			for (int i = 0; i < 60; i++) UnityEngine.HeadlessHost.RunFrame(1f / 60f);
			Assert.Equal(LabState.Idle, lab.State);
			lab.Research = research;
			double money = Company.Current.Money;
			Engine.RunFrames(() => LazyManager<ResearchManager>.Current.IsCompleted(research), 2 * 60 * 60);

			Assert.True(factory.IsUnlocked);
			// Two days, each paid for and fed five coal by the mine.
			Assert.Equal(2, lab.DaysCompletedCounter.Lifetime);
			Assert.Equal(10, lab.ItemsSpentCounter.Lifetime);
			Assert.Equal(2 * research.PricePerDay, lab.MoneySpentCounter.Lifetime, 0);
			Assert.True(Company.Current.Money <= money - 2 * research.PricePerDay);
			Assert.Equal(LabState.Idle, lab.State);
		}

		private static Building Build(System.Collections.Generic.List<BuildingRecipe> recipes, string uri, Xyz position)
		{
			var recipe = recipes.Single(x => x.Building.AssetId == Manager<AssetLibrary>.Current.GetAssetId(uri));
			var building = recipe.Instantiate();
			building.Company = Company.Current;
			building.Build(position);
			return building;
		}
	}
}

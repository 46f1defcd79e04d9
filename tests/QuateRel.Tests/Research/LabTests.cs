using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Research
{
	[Collection("Engine")]
	public class LabTests
	{
		[Fact]
		public void ALabFedByAMineCompletesItsResearchAndTheFactoryUnlocks()
		{
			var lab = StartWithLabBesideCoalMine();
			var research = Manufacturing;
			var factory = Recipe("base/factory.device");
			Assert.False(factory.IsUnlocked);

			// With no research the lab stays idle; picked, it waits for coal, then researches a day at a time.
			Engine.RunFrames(60);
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

		[Fact]
		public void ALabSavedMidResearchLoadsAndFinishesIt()
		{
			var lab = StartWithLabBesideCoalMine();
			lab.Research = Manufacturing;
			Engine.RunFrames(() => LazyManager<ResearchManager>.Current.GetCompletedDays(Manufacturing) == 1 && lab.State == LabState.Researching, 2 * 60 * 60);
			// The last day is paid and fed; the mine goes before the save.
			LazyManager<BuildingManager>.Current.GetAll().ToList().OfType<Mine>().Single().Remove();

			var game = (GameController)SceneController.Current;
			var filename = game.Save("Lab test").Filename;
			LoadGameHelper.TryLoad(SaveManager.GetAllMetadata<ExtendedSaveMetadata>().Single(x => x.Filename == filename));
			Engine.RunFrames(() => SceneController.Current is GameController && SceneController.Current != game && SceneController.Current.Loaded, 2000);

			lab = LazyManager<ResearchManager>.Current.Labs.Single();
			Assert.Equal("Lab 1", lab.Name);
			Assert.Same(Manufacturing, lab.Research);
			Assert.Equal(1, LazyManager<ResearchManager>.Current.GetCompletedDays(Manufacturing));
			Assert.False(LazyManager<ResearchManager>.Current.IsCompleted(Manufacturing));
			Assert.Equal(LabState.Researching, lab.State);
			Engine.RunFrames(() => LazyManager<ResearchManager>.Current.IsCompleted(Manufacturing), 60 * 60);
			Assert.True(Recipe("base/factory.device").IsUnlocked);
		}

		private static Researches.Research Manufacturing => Manager<AssetLibrary>.Current.Get<Researches.Research>("base/manufacturing.research");

		/// <summary>
		/// A new game with a coal mine on the home region's deposit and a lab beside it, built as the builder tool builds them.
		/// </summary>
		private static Lab StartWithLabBesideCoalMine()
		{
			Engine.NewGame();

			var position = Manager<RegionManager>.Current.HomeRegion.Deposits[0].GetSurfacePosition();
			Build("base/coal.mine", position);
			return (Lab)Build("base/research.lab", position + new Xyz(4, 0, 0));
		}

		private static BuildingRecipe Recipe(string uri)
		{
			return LazyManager<BuildingRecipeManager>.Current.GetAll().ToList().Single(x => x.Building.AssetId == Manager<AssetLibrary>.Current.GetAssetId(uri));
		}

		private static Building Build(string uri, Xyz position)
		{
			var building = Recipe(uri).Instantiate();
			building.Company = Company.Current;
			building.Build(position);
			return building;
		}
	}
}

using System.Linq;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class CityGrowthTests
	{
		[Fact]
		public void ACityWhoseDemandsAreDeliveredGrowsAndOneLeftUnservedStays()
		{
			Engine.LoadScene("MainMenu", () => SceneController.Current != null && SceneController.Current.Loaded);
			WorldSettings settings = WorldSettings.PreFilled();
			settings.SeedString = "cities";
			settings.RegionSizeDifficulty = Difficulty.VeryEasy;
			GameSettingsWindow.ShowFor(settings, true);
			SaveManager.StartNewGame("GameScene", settings);
			Engine.RunFrames(() => SceneController.Current is GameController && SceneController.Current.Loaded, 2000);
			City[] cities = Manager<RegionManager>.Current.HomeRegion.Cities.ToArray();
			City served = cities.First(x => x.Type == CityType.Industrial);
			City unserved = cities.First(x => x != served);
			TimeManager time = LazyManager<TimeManager>.Current;
			time.TimeScale = 8f;
			// A day for the first growth every city makes at once.
			RunDay(time);
			int servedPopulation = served.Population, servedBuildings = served.BuildingsCount;
			int unservedPopulation = unserved.Population, unservedBuildings = unserved.BuildingsCount;
			double money = Company.Current.Money;
			for (int day = 0; day < 25; day++)
			{
				// Each store filled as a station's unloading hands it cargo, one unit per transaction.
				for (int i = 0; i < served.Demands.Count; i++)
				{
					CityDemand demand = served.Demands[i];
					while (demand.Store.TryAcceptTransaction(default, default, ItemTransaction.Take(demand.Item), false))
					{
					}
				}
				RunDay(time);
			}

			// Paid for, its satisfaction up and its growth interval shortened: it grew; the other,
			// left to its own growth interval, didn't.
			Assert.True(Company.Current.Money > money);
			Assert.True(served.Population > servedPopulation);
			Assert.True(served.BuildingsCount > servedBuildings);
			Assert.True(served.DemandSatisfactionGrade > unserved.DemandSatisfactionGrade);
			Assert.True(served.GrowIntervalDays < unserved.GrowIntervalDays);
			Assert.Equal(unservedPopulation, unserved.Population);
			Assert.Equal(unservedBuildings, unserved.BuildingsCount);
		}

		private static void RunDay(TimeManager time)
		{
			double start = time.WorldTimeAsDouble;
			Engine.RunFrames(() => time.WorldTimeAsDouble >= start + 30, 1000);
		}
	}
}

using System.Linq;
using QuateRel.Cities;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class CityAndRegionTests
	{
		[Fact]
		public void ACityWhoseDemandsAreDeliveredGrowsAndOneLeftUnservedStays()
		{
			Engine.NewGame("cities");
			City[] cities = Manager<RegionManager>.Current.HomeRegion.Cities.ToArray();
			// The birthday is the first draw of a city's random, seeded by the world seed and its place.
			Assert.True(cities.Select(x => x.Birthday).Distinct().Count() == cities.Length, string.Join(", ", cities.Select(x => x.Position + ": " + x.Birthday)));
			City served = cities.First(x => x.Type == CityType.Industrial);
			City unserved = cities.First(x => x != served);
			TimeManager time = LazyManager<TimeManager>.Current;
			time.TimeScale = 8f;
			// A day for the first growth every city makes at once.
			RunDay(time);
			int servedSize = served.BuildingsCount + served.GetRoads().Count;
			int unservedPopulation = unserved.Population, unservedSize = unserved.BuildingsCount + unserved.GetRoads().Count;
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

			// Paid for, its satisfaction up and its growth interval shortened: it grew, by roads or
			// buildings as its own random draws them; the other, left to its own growth interval, didn't.
			Assert.True(Company.Current.Money > money);
			Assert.True(served.BuildingsCount + served.GetRoads().Count > servedSize);
			Assert.True(served.DemandSatisfactionGrade > unserved.DemandSatisfactionGrade);
			Assert.True(served.GrowIntervalDays < unserved.GrowIntervalDays);
			Assert.Equal(unservedPopulation, unserved.Population);
			Assert.Equal(unservedSize, unserved.BuildingsCount + unserved.GetRoads().Count);
		}

		[Fact]
		public void BuyingARegionWithTooLittleMoneyIsRefusedAndWithEnoughTakesItsPrice()
		{
			Engine.NewGame("cities");
			Region region = Manager<RegionManager>.Current.Regions.ToArray().First(x => x.State == RegionState.Visible);
			double price = region.Price;
			Company.Current.AddMoney(price / 2 - Company.Current.Money, BudgetItem.Other, true);
			RegionDetailsWindow.ShowUnique(region);
			Button unlock = UIManager.Current.FindWindow<RegionDetailsWindow>(x => x.Region == region).GetComponentInChildren<RegionDetailsWindowContent>().UnlockButton;
			Engine.RunFrames(() => !unlock.interactable, 2);
			HeadlessPointer.Click(unlock.gameObject);
			Engine.RunFrames(30);

			Assert.Equal(RegionState.Visible, region.State);
			Assert.Equal(price / 2, Company.Current.Money);

			Company.Current.Borrow(Company.Current.MaxLoanCount);
			double money = Company.Current.Money;
			Engine.RunFrames(() => unlock.interactable, 2);
			HeadlessPointer.Click(unlock.gameObject);
			Engine.RunFrames(() => region.State == RegionState.Unlocked, 120);

			Assert.Equal(money - price, Company.Current.Money);
		}

		private static void RunDay(TimeManager time)
		{
			double start = time.WorldTimeAsDouble;
			Engine.RunFrames(() => time.WorldTimeAsDouble >= start + 30, 1000);
		}
	}
}

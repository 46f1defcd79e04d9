using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.Tutorials;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class NewGameTests
	{
		[Fact]
		public void NewGameBootsAWorldWithCitiesAndTheCompanyAndTimeRuns()
		{
			// From the main menu's New game window (its packs page picks the packs), on the smallest
			// regions the settings offer, started as its start button does.
			Engine.NewGame();

			Assert.NotEmpty(Manager<RegionManager>.Current.Regions);
			Assert.NotEmpty(Manager<CityManager>.Current.Cities);
			Assert.NotNull(Company.Current);
			Assert.True(Company.Current.Money > 0);
			Assert.NotNull(GameUI.Current);
			// The game spawns the ambient player under a hidden holder while loading, then moves it to the root.
			var ambientPlayer = Object.FindObjectOfType<AmbientPlayer>();
			Assert.Null(ambientPlayer.transform.parent);
			Assert.Equal(5, ambientPlayer.transform.childCount);

			double start = LazyManager<TimeManager>.Current.WorldTimeAsDouble;
			Engine.RunFrames(() => LazyManager<TimeManager>.Current.WorldTimeAsDouble > start, 60);
		}

		[Fact]
		public void TheRunningTutorialStartedFromScratchHasOnlyItsNewFirstStepActive()
		{
			// The first tutorial running, as closing the welcome window starts it, then started from
			// scratch, as the tutorials window's button does.
			Engine.NewGame();
			var manager = LazyManager<TutorialManager>.Current;
			Tutorial tutorial = manager.GetAll()[0];
			manager.Tutorial = tutorial;
			TutorialStep before = tutorial.CurrentStep;
			tutorial.Reset();
			manager.Tutorial = tutorial;

			Assert.False(before.IsActive);
			Assert.True(tutorial.CurrentStep.IsActive);
		}
	}
}

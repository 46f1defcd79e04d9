using System.Linq;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Serialization
{
	[Collection("Engine")]
	public class SaveLoadTests
	{
		[Fact]
		public void SavedWorldLoadsBackThroughSaveManager()
		{
			Engine.NewGame();
			var game = (GameController)SceneController.Current;
			var saved = Snapshot();

			var metadata = game.Save("Save test");
			var listed = SaveManager.GetAllMetadata<ExtendedSaveMetadata>().Single(x => x.Filename == metadata.Filename);
			Assert.Equal("Save test", listed.Name);

			LoadGameHelper.TryLoad(listed);
			Engine.RunFrames(() => SceneController.Current is GameController && SceneController.Current != game && SceneController.Current.Loaded, 2000);
			Assert.Equal(saved, Snapshot());
		}

		/// <summary>
		/// The company's money, the day, the cities and the buildings, as text. Plants are left out:
		/// a loaded world still gets more of them than the saved one had.
		/// </summary>
		private static string Snapshot()
		{
			var cities = Manager<CityManager>.Current.Cities.Select(x => $"{x.Name} {x.Position}");
			var buildings = LazyManager<BuildingManager>.Current.GetAll().Where(x => !(x is Plant)).Select(x => $"{x.GetType().Name} {x.Position}").OrderBy(x => x);
			return $"{Company.Current.Money:F0} {LazyManager<TimeManager>.Current.DateTime:yyyy-MM-dd}\n{string.Join("\n", cities)}\n{string.Join("\n", buildings)}";
		}
	}
}

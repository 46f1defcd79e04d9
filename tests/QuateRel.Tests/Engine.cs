using System;
using System.IO;
using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.MainMenu;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Player;
using QuateRel.Tools.Builder;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace QuateRel.Tests
{
	/// <summary>
	/// Tests that run the game through the engine stand-in share its process-wide state (scenes,
	/// objects, working folder), so they run one at a time in this collection.
	/// </summary>
	[CollectionDefinition("Engine", DisableParallelization = true)]
	public class EngineCollection
	{
	}

	public static class Engine
	{
		private static bool _started;

		/// <summary>
		/// Sets up the game as the player program does (working folder holding Content/, a fresh data
		/// folder, the scenes), loads the scene and runs frames until done() or the limit.
		/// </summary>
		public static void LoadScene(string sceneName, Func<bool> done, int maxFrames = 3000)
		{
			if (!_started)
			{
				_started = true;
				var dir = new DirectoryInfo(AppContext.BaseDirectory);
				while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Content", "base")))
				{
					dir = dir.Parent;
				}
				Directory.SetCurrentDirectory(Path.Combine(dir.FullName, "src"));
				HeadlessHost.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "QuateRel.Tests", Guid.NewGuid().ToString("N")));
				Program.RegisterScenes();
			}
			SceneManager.LoadScene(sceneName);
			// The load happens at the next frame; until then the scene before is still the current one.
			HeadlessHost.RunFrame(1f / 60f);
			RunFrames(done, maxFrames);
		}

		public static void RunFrames(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
			{
				HeadlessHost.RunFrame(1f / 60f);
			}
			Assert.True(done(), "the game didn't get there within " + maxFrames + " frames");
		}

		/// <summary>Runs a number of frames.</summary>
		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				HeadlessHost.RunFrame(1f / 60f);
			}
		}

		/// <summary>The main menu, as the program starts on it.</summary>
		public static void MainMenu()
		{
			LoadScene("MainMenu", () => SceneController.Current is MainMenuController && SceneController.Current.Loaded);
		}

		/// <summary>
		/// A new game from the main menu on the smallest regions, as the New game window (its packs page picks the
		/// packs) starts it, on a world seed (else the window's random one), its loading screen faded out unless told not to.
		/// </summary>
		public static void NewGame(string seed = null, bool allResearchCompleted = false, bool waitForLoadingScreen = true)
		{
			MainMenu();
			WorldSettings settings = WorldSettings.PreFilled();
			settings.RegionSizeDifficulty = Difficulty.VeryEasy;
			if (seed != null)
			{
				settings.SeedString = seed;
			}
			if (allResearchCompleted)
			{
				settings.CustomRules.Set("base/difficulty_setting_all_research_completed", true);
			}
			GameSettingsWindow.ShowFor(settings, true);
			SaveManager.StartNewGame("GameScene", settings);
			RunFrames(() => SceneController.Current is GameController && SceneController.Current.Loaded);
			if (waitForLoadingScreen)
			{
				// The loading screen fades out over the world (0.3 s, then 1 s).
				RunFrames(120);
			}
		}

		/// <summary>The top of the ground at X Z, where the pointer finds it.</summary>
		public static Vector3 Ground(float x, float z)
		{
			return new Vector3(x + 0.5f, Manager<WorldManager>.Current.GetHeight(new Xz((int)x, (int)z)) + 1, z + 0.5f);
		}

		/// <summary>The pointer put on a spot with the camera looking at another, then a click there.</summary>
		public static void Click(Vector3 at, Vector3 look)
		{
			GameCameraView.Current.SetTarget(look, false);
			HeadlessHost.RunFrame(1f / 60f);
			Click(at);
		}

		/// <summary>The pointer put on a spot through the camera as it is, then a click there.</summary>
		public static void Click(Vector3 at)
		{
			HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(at));
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, true);
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, false);
			HeadlessHost.RunFrame(1f / 60f);
		}

		/// <summary>The builder tool of the first recipe of a kind, as its builder window starts it, clicked with the building's middle on X Z.</summary>
		public static void Build<TRecipe>(int x, int z, BuildingRotation rotation) where TRecipe : BuildingRecipe
		{
			TRecipe recipe = LazyManager<BuildingRecipeManager>.Current.GetAll().OfType<TRecipe>().First();
			Xyz size = recipe.Building.GetSize(rotation);
			Build(recipe, rotation, Ground(x, z) + new Vector3(size.X / 2f - 0.5f, 0f, size.Z / 2f - 0.5f));
		}

		/// <summary>The builder tool of a recipe, as its builder window starts it, clicked at a spot.</summary>
		public static void Build(BuildingRecipe recipe, BuildingRotation rotation, Vector3 at)
		{
			BuilderTool tool = LazyManager<BuilderToolManager>.Current.GetTool(recipe);
			UIManager.Current.SetTool(tool);
			tool.Rotation = rotation;
			Click(at, at);
		}

		/// <summary>A vehicle of the recipes, in order, bought as the depot's buy window does.</summary>
		public static Vehicle Buy(VehicleDepot depot, params VehicleRecipe[] recipes)
		{
			Vehicle vehicle = depot.CreateVehicle();
			foreach (VehicleRecipe recipe in recipes)
			{
				VehicleRecipeInstance instance = vehicle.Consist.Add(recipe, "default", null);
				foreach (VehicleRecipeSection section in recipe.Sections)
				{
					VehicleRecipeSectionInstance sectionInstance = instance.Add(section);
					foreach (VehicleRecipeSectionUnit unit in section.Units)
					{
						sectionInstance.Add(unit.Unit, VehicleUnit.CloneOptions.Storage);
					}
				}
			}
			vehicle.InvalidateUnitsCollection(true);
			depot.AddVehicle(vehicle, false, false);
			return vehicle;
		}

		/// <summary>As the schedule tab adds them: a load stop at one station and an unload stop at the other; then the vehicle set going.</summary>
		public static void LoadAndUnload(Vehicle vehicle, VehicleStation from, VehicleStation to)
		{
			var load = new VehicleStationTask(vehicle);
			load.SetDestination(new VehicleStationDestination(from.Location, null), false);
			load.AddSubTask(new LoadTask(load));
			vehicle.Schedule.AddTask(load, null);
			var unload = new VehicleStationTask(vehicle);
			unload.SetDestination(new VehicleStationDestination(to.Location, null), false);
			unload.AddSubTask(new UnloadTask(unload));
			vehicle.Schedule.AddTask(unload, null);
			vehicle.IsEnabled = true;
		}
	}
}

using System;
using System.IO;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Player;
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

		/// <summary>A new game from the main menu on a world seed, as the New game window starts it, its loading screen faded out.</summary>
		public static void NewGame(string seed)
		{
			LoadScene("MainMenu", () => SceneController.Current != null && SceneController.Current.Loaded);
			WorldSettings settings = WorldSettings.PreFilled();
			settings.RegionSizeDifficulty = Difficulty.VeryEasy;
			settings.SeedString = seed;
			GameSettingsWindow.ShowFor(settings, true);
			SaveManager.StartNewGame("GameScene", settings);
			RunFrames(() => SceneController.Current is GameController && SceneController.Current.Loaded, 2000);
			// The loading screen fades out over the world (0.3 s, then 1 s).
			for (int i = 0; i < 120; i++)
			{
				HeadlessHost.RunFrame(1f / 60f);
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
			HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(at));
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, true);
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, false);
			HeadlessHost.RunFrame(1f / 60f);
		}
	}
}

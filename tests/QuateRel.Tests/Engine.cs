using System;
using System.IO;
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
	}
}

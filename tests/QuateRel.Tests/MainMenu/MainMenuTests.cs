/*
 * Opens the main menu and checks that the rendered screen text lists each item on its own indented
 * line and shows a version frame.
 */
using QuateRel.Player;
using Xunit;

namespace QuateRel.Tests.MainMenu
{
	[Collection("Engine")]
	public class MainMenuTests
	{
		[Fact]
		public void MainMenuSceneShowsItsItemsAndVersion()
		{
			Engine.MainMenu();
			string screen = Program.Screen().ToLowerInvariant();
			foreach (string item in new[] { "new game", "load game", "mods", "asset editor", "settings", "credits", "exit" })
			{
				// The two leading spaces and the newline make each item match a whole line.
				Assert.Contains("  " + item + "\n", screen);
			}
			Assert.Contains("[versionframe]", screen);
		}
	}
}

/*
 * Raises demand notifications in a running game and finds them in the manager's list, the popup
 * and the notification log, then opens the console with its hotkey. The demand-warnings setting
 * decides whether a level-down is raised at all. PopupTitle returns the shown popup's title or
 * null, and RunFrames waits on it up to a frame limit.
 */
using System.Linq;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Game.UI.Notifications;
using QuateRel.Notifications;
using QuateRel.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class NotificationTests
	{
		[Fact]
		public void ANotificationRaisedInARunningGameReachesTheLogAndPopsUpUnlessItsKindIsSwitchedOff()
		{
			Engine.NewGame();

			var notifications = Manager<NotificationManager>.Current;
			int before = notifications.GetAll().Count;
			// Any unlocked city with a demand will do.
			CityDemand demand = Manager<CityManager>.Current.Cities.First(x => x.Region.State == RegionState.Unlocked && x.Demands.Count > 0).Demands[0];

			// A demand's level-up always tells; its level-down is a demand warning, here switched off.
			LazyManager<NotificationSettings>.Current.DemandWarnings = DemandWarningsLevel.None;
			Assert.True(demand.TryLevelUp());
			Assert.True(demand.TryLevelUp());
			Assert.True(demand.TryLevelDown());
			// With warnings off, the level-down added nothing, so only the two level-ups follow
			// the count taken earlier.
			Assert.Equal(new[] { (string)S.DemandIncreased, S.DemandIncreased }, notifications.GetAll().Skip(before).Select(x => x.Title));
			Engine.RunFrames(() => PopupTitle() != null, 10);
			Assert.Equal((string)S.DemandIncreased, PopupTitle());

			// The popups are cleared and the test waits until none shows, so the next title read
			// comes from the level-down.
			Manager<NotificationPopupManager>.Current.Clear(true);
			Engine.RunFrames(() => PopupTitle() == null, 60);
			LazyManager<NotificationSettings>.Current.DemandWarnings = DemandWarningsLevel.All;
			Assert.True(demand.TryLevelDown());
			Engine.RunFrames(() => PopupTitle() != null, 10);
			Assert.Equal((string)S.DemandDecreased, PopupTitle());

			GameUI.Current.NotificationLog.Open();
			string[] logged = GameUI.Current.NotificationLog.Content.GetComponentsInChildren<NotificationView>().Select(x => x.TitleText.text).ToArray();
			// The log ends with all three, in order.
			Assert.Equal(new[] { (string)S.DemandIncreased, S.DemandIncreased, S.DemandDecreased }, logged.Skip(logged.Length - 3));
		}

		[Fact]
		public void TheConsoleHotkeyOpensTheConsoleListingTheLogsEntries()
		{
			Engine.MainMenu();
			Debug.LogWarning("a warning for the console");
			// Holding Ctrl and the back quote through one frame opens the console, which must list
			// the warning logged before.
			HeadlessHost.HoldKey(KeyCode.LeftControl);
			HeadlessHost.HoldKey(KeyCode.BackQuote);
			HeadlessHost.RunFrame(1f / 60f);

			var console = Object.FindObjectOfType<ConsoleWindow>();
			Assert.Contains(console.GetComponentsInChildren<ConsoleWindowEntry>(), x => x.GetComponent<Text>().text == "a warning for the console");
			console.Close();
		}

		private static string PopupTitle()
		{
			return Object.FindObjectOfType<NotificationPopup>()?.GetComponentInChildren<NotificationView>().TitleText.text;
		}
	}
}

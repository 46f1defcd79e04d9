using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateRel.AssetManagement;
using QuateRel.AssetManagement.UI;
using QuateRel.UI;
using Steamworks;
using Xunit;

namespace QuateRel.Tests.AssetManagement {
	[Collection("Engine")]
	public class WorkshopPublishTests {
		[Fact]
		public void PublishedLocalPackComesBackAsSubscribedSteamPackWithItsFiles() {
			LocalPack pack = NewPack("{'Title':'Trams','Description':'Some trams.','Tags':['Vehicles']}");
			File.WriteAllText(Path.Combine(pack.Directory.FullName, "tram.csv"), "id;speed\ntram;60\n");
			ulong id = Publish(pack);
			Assert.Equal(id, pack.PublishedFileId);
			pack.LoadMetadata();
			Assert.Equal(id, pack.PublishedFileId);

			SteamUGC.SubscribeItem(new PublishedFileId_t(id));
			Promise<List<SteamPack>> fetch = SteamWorkshopHelper.FetchSubscribedPacks();
			Engine.RunFrames(() => fetch.IsCompleted, 300);
			SteamPack steamPack = Assert.Single(fetch.Result, x => x.PublishedFileId == new SteamPackId(id));
			Assert.Equal("Trams", steamPack.Title);
			Assert.True(File.Exists(Path.Combine(steamPack.Directory.FullName, "tram.csv")));

			// The pack list reloads on every workshop change; unsubscribing leaves it without the pack for later tests.
			Func<bool> listed = () => PackManager.Current.GetPacks(PacksQuery.IncludeDisabled).OfType<SteamPack>().Any();
			Engine.RunFrames(() => !PackManager.Current.Loading && listed(), 300);
			SteamWorkshopHelper.Unsubscribe(new PublishedFileId_t(id));
			Engine.RunFrames(() => !PackManager.Current.Loading && !listed(), 300);
		}

		[Fact]
		public void UnsubscribingTheOnlyPackInTheOpenModsWindowLeavesNoRowOfIt() {
			ulong id = Publish(NewPack("{'Title':'Trams','Description':'Some trams.','Tags':['Vehicles']}"));
			SteamUGC.SubscribeItem(new PublishedFileId_t(id));
			Func<bool> listed = () => PackManager.Current.GetPacks(PacksQuery.IncludeDisabled).OfType<SteamPack>().Any();
			Engine.RunFrames(() => !PackManager.Current.Loading && listed(), 300);
			// opened as the main menu's Mods button opens it
			PackBrowser window = UIManager.Current.CreateFrame<PackBrowser>(Anchoring.Center);
			window.Show();
			Engine.RunFrames(5);
			Assert.Single(window.GetComponentsInChildren<PackBrowserItem>(true));

			SteamWorkshopHelper.Unsubscribe(new PublishedFileId_t(id));
			Engine.RunFrames(() => !PackManager.Current.Loading && !listed(), 300);
			Engine.RunFrames(5);
			Assert.Empty(window.GetComponentsInChildren<PackBrowserItem>(true));
			window.Close();
		}

		[Fact]
		public void APublishedPackReadsItsDependenciesBackFromItsModJson() {
			LocalPack pack = NewPack("{'Title':'Trams','Description':'Some trams.','Tags':['Vehicles'],'Dependencies':['trains',42]}");
			Publish(pack);
			pack.LoadMetadata();
			Assert.Equal(new PackId[] { new LocalPackId("trains"), new SteamPackId(42) }, pack.GetDependencies());
			Engine.RunFrames(() => !PackManager.Current.Loading, 300);
		}

		[Fact]
		public void ASubscribedItemWithoutMetadataIsSkippedByTheFetch() {
			ulong id = Publish(NewPack("{'Title':'Trams','Description':'Some trams.','Tags':['Vehicles']}"));
			// the item's metadata emptied, as an item not published by the game has it
			UGCUpdateHandle_t update = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), new PublishedFileId_t(id));
			SteamUGC.SetItemMetadata(update, "");
			SteamUGC.SubmitItemUpdate(update, null);

			SteamUGC.SubscribeItem(new PublishedFileId_t(id));
			Promise<List<SteamPack>> fetch = SteamWorkshopHelper.FetchSubscribedPacks();
			Engine.RunFrames(() => fetch.IsCompleted, 300);
			Assert.Empty(fetch.Result);

			SteamWorkshopHelper.Unsubscribe(new PublishedFileId_t(id));
			Engine.RunFrames(() => !PackManager.Current.Loading, 300);
		}

		/// <summary>A pack folder with its mod.json and a preview, under a fresh Workshop folder, loaded from the main menu.</summary>
		private static LocalPack NewPack(string modJson) {
			string root = Path.Combine(Path.GetTempPath(), "QuateRel.Tests", Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("QUATEREL_WORKSHOP", Path.Combine(root, "workshop"));
			Engine.MainMenu();
			// The main menu starts Steam only once per run; Init again reads the fresh Workshop folder.
			SteamAPI.Init();

			var folder = Directory.CreateDirectory(Path.Combine(root, "trams"));
			File.WriteAllText(Path.Combine(folder.FullName, "mod.json"), modJson);
			File.WriteAllBytes(Path.Combine(folder.FullName, "preview.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
			var pack = new LocalPack(folder);
			pack.LoadMetadata();
			return pack;
		}

		/// <summary>The pack published as its window's Publish button does; the item's id.</summary>
		private static ulong Publish(LocalPack pack) {
			Promise<ulong> publish = SteamWorkshopHelper.Publish(pack, new Progress<float>());
			Engine.RunFrames(() => publish.IsCompleted, 300);
			return publish.Result;
		}
	}
}

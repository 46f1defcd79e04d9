/*
 * Builds a throwaway pack folder with mixed-case file names and runs the asset finder over it as a
 * local pack. It checks that uris are lower-cased, drop the subfolder and come back sorted, that
 * the legacy uri keeps the folder's case, and that ids are fixed numbers.
 */
using System;
using System.IO;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;
using Xunit;

namespace QuateRel.Tests.AssetLoading {
	public class AssetInfoTests {
		[Fact]
		public void FoundAssetsGetLowerCaseUrisAndIdsThatStayTheSameAcrossRuns() {
			// A fresh Guid folder per run keeps runs apart, and the pack folder's own name becomes
			// the first part of every uri.
			var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "QuateRel.Tests", Guid.NewGuid().ToString("N"), "TestPack"));
			try {
				Directory.CreateDirectory(Path.Combine(root.FullName, "Items"));
				File.WriteAllText(Path.Combine(root.FullName, "Items", "Coal.JSON"), "{}");
				File.WriteAllText(Path.Combine(root.FullName, "coal.png"), "");
				File.WriteAllText(Path.Combine(root.FullName, "apple.json"), "{}");

				var found = AssetLibraryHelper.Find("*.*", new Pack[] { new LocalPack(root) });
				Assert.Equal(new[] { "testpack/apple.json", "testpack/coal.json", "testpack/coal.png" }, found.Select(x => x.Uri));
				var coal = found[1];
				Assert.Equal("TestPack/coal.json", coal.LegacyUri);
				Assert.Equal(("testpack", "coal", "json"), AssetInfo.DeconstructUri(coal.Uri));
				// Saves store asset ids, so the id of a uri is a fixed number, not a per-run hash.
				Assert.Equal(1139833702, coal.Id);
			} finally {
				// Deletes the Guid folder one level above the pack, so nothing stays under the
				// temp path even when an assert fails.
				root.Parent.Delete(true);
			}
		}
	}
}

/*
 * Reads pack ids through the converter from a number, a string or an object with PublishedFileId
 * and Name, and writes each back as a bare number or string. A second test checks that
 * DefaultOrderPackComparer sorts packs by name and puts a Steam pack ahead of a local one with the
 * same name.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using QuateRel.AssetManagement;
using Steamworks;
using Xunit;

namespace QuateRel.Tests.AssetManagement {
	public class PackIdTests {
		[Fact]
		public void IdsReadFromEveryJsonFormAndWriteBackInTheirShortForm() {
			var converter = new PackIdJsonConverter();
			var ids = JsonConvert.DeserializeObject<List<PackId>>(
				"[42, 'trains', {'PublishedFileId':0,'Name':'old'}, {'PublishedFileId':7,'Name':'x'}]", converter);
			Assert.Equal(new PackId[] { new SteamPackId(42), new LocalPackId("trains"), new LocalPackId("old"), new SteamPackId(7) }, ids);
			Assert.Equal("[42,\"trains\",\"old\",7]", JsonConvert.SerializeObject(ids, converter));

			// Disabled-pack lists are looked up by id: equal ids hash alike, and the kinds never match.
			var set = new HashSet<PackId>(ids);
			Assert.Contains(new LocalPackId("trains"), set);
			// Local ids compare case-sensitively.
			Assert.DoesNotContain(new LocalPackId("Trains"), set);
			Assert.NotEqual<PackId>(new LocalPackId("42"), new SteamPackId(42));
		}

		[Fact]
		public void PacksSortByNameWithSteamPacksFirstOnEqualNames() {
			var steam = new SteamPack(null, "trains", null, new SteamUGCDetails_t(), new SteamPackId[0]);
			var local = new LocalPack(new DirectoryInfo("trains"));
			var packs = new List<Pack> { local, new LocalPack(new DirectoryInfo("zoo")), steam, new LocalPack(new DirectoryInfo("base")) };
			packs.Sort(new DefaultOrderPackComparer());
			Assert.Equal(new[] { "base", "trains", "trains", "zoo" }, packs.ConvertAll(x => x.Name));
			// The Steam pack was added after the local "trains", so its place shows the kind
			// decides the tie.
			Assert.Same(steam, packs[1]);
		}
	}
}

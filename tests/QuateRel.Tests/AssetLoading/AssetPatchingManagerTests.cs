/*
 * With the main menu loaded, registers patch commands with the patching manager and checks where
 * they go. A command for a known asset joins that asset's patch under the given asset id. One for
 * an unknown asset is dropped when flagged optional and throws otherwise. A lower-case command
 * name is rejected.
 */
using System;
using Newtonsoft.Json.Linq;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Patching;
using Xunit;

namespace QuateRel.Tests.AssetLoading {
	[Collection("Engine")]
	public class AssetPatchingManagerTests {
		[Fact]
		public void CommandsAttachToKnownTargetsAndMissingOnesNeedTheOptionalFlag() {
			Engine.MainMenu();
			var manager = Manager<AssetPatchingManager>.Current;
			var target = AssetInfo.GetId("base/usd.currency");
			// Other packs may already patch this asset, so the count is taken first.
			var before = manager.GetPatch(target)?.Commands.Count ?? 0;
			// The path matches nothing, so the command changes no later load.
			manager.RegisterPatchCommand(7, "base/usd.currency", "Set", JObject.Parse("{'Path':'$.NoSuchKey','Value':1}"), false);
			Assert.Single(manager.GetPatch(target).Commands, x => x.AssetId == 7);
			Assert.Equal(before + 1, manager.GetPatch(target).Commands.Count);

			manager.RegisterPatchCommand(7, "base/missing.json", "Remove", JObject.Parse("{'Path':'X'}"), true);
			Assert.Null(manager.GetPatch(AssetInfo.GetId("base/missing.json")));
			var error = Assert.Throws<Exception>(() => manager.RegisterPatchCommand(7, "base/missing.json", "Remove", JObject.Parse("{'Path':'X'}"), false));
			Assert.Contains("Optional flag", error.Message);
			Assert.Throws<ArgumentException>(() => manager.RegisterPatchCommand(7, "base/usd.currency", "set", JObject.Parse("{'Path':'X','Value':1}"), false));
			// Even with an optional missing target an empty body throws, so the command is parsed
			// before the target is looked up.
			Assert.Throws<AssetPatchingException>(() => manager.RegisterPatchCommand(7, "base/missing.json", "Remove", new JObject(), true));
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateRel.AssetManagement;
using QuateRel.Game.UI;
using QuateRel.Game.UI.Formatting;
using QuateRel.Modding;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Modding
{
	/// <summary>
	/// Loaded from a copy of this assembly shipped in a local pack; its hooks note their calls.
	/// </summary>
	public class ProbeMod : Mod
	{
		public readonly List<string> Calls = new List<string>();

		protected override void Initialize() => Calls.Add(nameof(Initialize));

		protected override void OnModsInitialized() => Calls.Add(nameof(OnModsInitialized));

		protected override void OnGameStarting() => Calls.Add(nameof(OnGameStarting));

		protected override void OnGameStarted() => Calls.Add(nameof(OnGameStarted));
	}

	[Collection("Engine")]
	public class ScriptModTests
	{
		[Fact]
		public void ALocalPacksDllIsLoadedItsHooksCalledAndItsPatchChangesTheTarget()
		{
			// A pack shipping this assembly and a patch on the base pack's currency, in Content/ as the game reads it.
			var name = "testmod_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var root = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(root.FullName, "src", "Content", "base")))
			{
				root = root.Parent;
			}
			var folder = Directory.CreateDirectory(Path.Combine(root.FullName, "src", "Content", name));
			try
			{
				File.WriteAllText(Path.Combine(folder.FullName, "mod.json"), "{'Title':'Probe'}");
				File.Copy(typeof(ProbeMod).Assembly.Location, Path.Combine(folder.FullName, "Probe.dll"));
				File.WriteAllText(Path.Combine(folder.FullName, "name.patch"),
					"{'Commands':[{'TargetAssetUri':'base/usd.currency','Command':'Set','Path':'$.DisplayName','Value':'Probe dollar'}]}");

				// The New game window's packs page enables the packs for the new game.
				Engine.NewGame();

				var mod = Assert.Single(ModManager.Current.GetModsForPack(new LocalPackId(name)));
				Assert.Equal(nameof(ProbeMod), mod.GetType().Name);
				// The pack's own copy of the assembly, not this one.
				Assert.NotSame(typeof(ProbeMod).Assembly, mod.GetType().Assembly);
				Assert.Contains(mod.GetType().Assembly, ModAssemblyTracker.Current.GetAll());
				var calls = (List<string>)mod.GetType().GetField(nameof(ProbeMod.Calls)).GetValue(mod);
				Assert.Equal(new[] { "Initialize", "OnModsInitialized", "OnGameStarting", "OnGameStarted" }, calls);

				Assert.Equal("Probe dollar", Manager<AssetLibrary>.Current.Get<Currency>("base/usd.currency").DisplayName);
			}
			finally
			{
				folder.Delete(true);
			}
		}
	}
}

/*
 * Orders a list so each item follows its dependencies, pulling in base, which the list lacked,
 * when the flag is true, and throws on a cycle.
 */
using System.Collections.Generic;
using QuateRel.AssetManagement;
using Xunit;

namespace QuateRel.Tests.AssetManagement {
	public class TopologySortTests {
		[Fact]
		public void DependenciesComeFirstAndCyclesThrow() {
			var deps = new Dictionary<string, string[]> {
				["game"] = new[] { "base", "extra" },
				["extra"] = new[] { "base" },
				["base"] = new string[0],
			};
			var items = new List<string> { "game", "extra" };
			TopologySort.Sort(items, x => deps[x], true);
			Assert.Equal(new[] { "base", "extra", "game" }, items);

			// base now needs game, which closes game, base, game into a cycle.
			deps["base"] = new[] { "game" };
			Assert.Throws<TopologySortCircularDependencyException<string>>(
				() => TopologySort.Sort(new List<string> { "game" }, x => deps[x], true));
		}
	}
}

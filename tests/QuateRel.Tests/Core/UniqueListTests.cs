/*
 * UniqueList ignores duplicates on Add and AddRange and keeps an index for each item. QuickRemove
 * moves the last item into the freed slot, so [a,b,c,d] less b gives [a,d,c]. IndexOf must follow
 * that move as well as the reordering done by Sort.
 */
using System.Collections.Generic;
using Xunit;

namespace QuateRel.Tests.Core {
	public class UniqueListTests {
		[Fact]
		public void ItemsStayUniqueAndIndicesFollowQuickRemoveAndSort() {
			var list = new UniqueList<string>();
			list.AddRange(new[] { "a", "b", "c", "d", "b" });
			Assert.False(list.Add("a"));
			Assert.Equal(new[] { "a", "b", "c", "d" }, list.ToArray());

			Assert.True(list.QuickRemove("b"));
			Assert.False(list.QuickRemove("b"));
			Assert.Equal(new[] { "a", "d", "c" }, list.ToArray());
			Assert.Equal(1, list.IndexOf("d"));
			list.QuickRemoveAt(2);
			Assert.Equal(new[] { "a", "d" }, list.ToArray());
			Assert.Equal(-1, list.IndexOf("c"));

			list.Add("b");
			list.Sort(Comparer<string>.Default);
			Assert.Equal(new[] { "a", "b", "d" }, list.ToArray());
			Assert.Equal((0, 1, 2), (list.IndexOf("a"), list.IndexOf("b"), list.IndexOf("d")));
			Assert.True(list.QuickRemove("a"));
			Assert.Equal(new[] { "d", "b" }, list.ToArray());
		}
	}
}

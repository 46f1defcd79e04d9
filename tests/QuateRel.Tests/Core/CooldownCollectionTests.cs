/*
 * Drives CooldownCollection with explicit times: each key succeeds once per period, a failed try
 * reports the time left, Reset restarts a key's wait and Remove clears it.
 */
using System;
using Xunit;

namespace QuateRel.Tests.Core {
	public class CooldownCollectionTests {
		[Fact]
		public void EachKeySucceedsOncePerCooldown() {
			var cooldowns = new CooldownCollection<string>(2f);
			Assert.True(cooldowns.Try("a", 10f));
			Assert.True(cooldowns.Try("b", 10.5f));
			// "a" succeeded at 10 with a cooldown of 2, so at 11 there is 1 left.
			Assert.False(cooldowns.Try("a", 11f, out var timeLeft));
			Assert.Equal(1f, timeLeft);
			// A failed try doesn't restart the wait.
			Assert.True(cooldowns.Try("a", 12f));

			cooldowns.Reset("b", 20f);
			Assert.False(cooldowns.Try("b", 21f));
			cooldowns.Remove("b");
			Assert.True(cooldowns.Try("b", 21f));

			Assert.Throws<ArgumentOutOfRangeException>(() => cooldowns.Cooldown = 0f);
		}
	}
}

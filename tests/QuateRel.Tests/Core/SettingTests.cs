/*
 * Subscribing with true hands over the current 5 at once; setting 5 again isn't heard, while 7 and
 * the reset to 5 are, and nothing is heard after unsubscribing.
 */
using System.Collections.Generic;
using Xunit;

namespace QuateRel.Tests.Core {
	public class SettingTests {
		[Fact]
		public void SubscribersHearOnlyRealChangesUntilTheyUnsubscribe() {
			var setting = new Setting<int>(5);
			var heard = new List<int>();
			setting.Subscribe(heard.Add, true);
			setting.Value = 5;
			setting.Value = 7;
			setting.Reset();
			setting.Unsubscribe(heard.Add);
			setting.Value = 9;
			Assert.Equal(new[] { 5, 7, 5 }, heard);
			Assert.Equal(9, (int)setting);
		}
	}
}

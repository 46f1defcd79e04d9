/*
 * Simplify truncates to the largest unit rather than rounding (15999 gives 15K, -2.59e9 gives
 * -2.5B) and keeps one decimal only below ten. Truncate counts the ellipsis within maxLength and
 * cuts at either end.
 */
using System;
using System.Globalization;
using Xunit;

namespace QuateRel.Tests.Core {
	public class StringHelperTests {
		[Fact]
		public void SimplifyTruncatesToTheLargestUnitKeepingOneDecimalBelowTen() {
			// A fixed culture keeps the decimal point a dot on any machine.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Assert.Equal("1.2M", 1234567d.Simplify());
			Assert.Equal("15K", 15999.Simplify());
			Assert.Equal("999K", 999999.Simplify());
			Assert.Equal("-2.5B", (-2.59e9).Simplify());
			Assert.Equal("9.9", 9.99.Simplify());
			Assert.Equal("999", 999.9.Simplify());
			Assert.Equal("0", 0.Simplify());
		}

		[Fact]
		public void TruncateKeepsMaxLengthIncludingTheEllipsis() {
			Assert.Equal("abc…", "abcdef".Truncate(4));
			Assert.Equal("…def", "abcdef".Truncate(4, true));
			Assert.Equal("abcd", "abcd".Truncate(4));
			Assert.Null(((string)null).Truncate(1));
			Assert.Throws<ArgumentOutOfRangeException>(() => "abc".Truncate(0));
		}
	}
}

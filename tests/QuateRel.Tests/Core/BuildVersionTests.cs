/*
 * Parses build version strings and uses them to mark saves obsolete. Parse drops a leading v,
 * reads the numbers after the leading 0 as major, minor and build with missing ones as 0, and
 * keeps one platform word. TryParse returns false and null instead of throwing. A save below 0.85,
 * or with a version that won't parse or is absent, counts as obsolete.
 */
using System;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Core {
	public class BuildVersionTests {
		[Fact]
		public void ParseSkipsTheLeadingZeroAndKeepsOnlyThePlatformWord() {
			var version = BuildVersion.Parse("v0.85.2.3 win extra");
			Assert.Equal((85, 2, 3, "win"), (version.Major, version.Minor, version.Build, version.PlatformIdentifier));
			Assert.Equal("0.85.2.3 win", version.ToFullString());

			version = BuildVersion.Parse("0.86");
			Assert.Equal((86, 0, 0, null), (version.Major, version.Minor, version.Build, version.PlatformIdentifier));
			Assert.Equal("0.86.0.0", version.ToFullString());
			Assert.Equal("0.86", version.ToShortestString());

			Assert.Throws<FormatException>(() => BuildVersion.Parse("0.x"));
			// A bare "85" lacks the leading part and fails.
			Assert.False(BuildVersion.TryParse("85", out var none));
			Assert.Null(none);
			Assert.False(BuildVersion.TryParse(null, out _));
		}

		[Fact]
		public void SavesBelow085OrWithoutAReadableVersionAreObsolete() {
			Assert.False(new ExtendedSaveMetadata { BuildVersion = "0.85.0" }.IsObsolete());
			Assert.False(new ExtendedSaveMetadata { BuildVersion = "v0.90.1 linux" }.IsObsolete());
			Assert.True(new ExtendedSaveMetadata { BuildVersion = "0.84.9" }.IsObsolete());
			Assert.True(new ExtendedSaveMetadata { BuildVersion = "beta" }.IsObsolete());
			Assert.True(new ExtendedSaveMetadata().IsObsolete());
		}
	}
}

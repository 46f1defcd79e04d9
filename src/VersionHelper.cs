/*
 * Tells whether a given build version is ahead of BuildVersion.Current.
 */
using System;

namespace QuateRel
{
	public static class VersionHelper
	{
		public static bool IsOtherVersionNewer(BuildVersion otherVersion)
		{
      if (otherVersion == null)
      {
        throw new ArgumentNullException(nameof(otherVersion));
      }
      var thisVersion = BuildVersion.Current;
      // Compares Major, then Minor when Major ties; equal pairs give false.
      return thisVersion.Major < otherVersion.Major || thisVersion.Major == otherVersion.Major && thisVersion.Minor < otherVersion.Minor;
		}
	}
}

/*
 * Parses and formats version strings, and reads the running build's version from Unity's
 * Application.version. Parse removes a leading "v", treats the text after the first space as a
 * platform identifier, and reads the dot-separated numbers into Major, Minor and Build. The
 * formatting methods then rebuild the version with a fixed "0." prefix, so a parsed "0.x.y.z"
 * string is produced again in the same form.
 */
using System;

using UnityEngine;

namespace QuateRel
{
    public class BuildVersion
    {
        public BuildVersion(int major, int minor, int build, string platformIdentifier)
        {
            Major = major;
            Minor = minor;
            Build = build;
            PlatformIdentifier = platformIdentifier;
        }

        /// <summary>
        /// Copies all four values into a new instance whose properties can be changed without
        /// affecting the source.
        /// </summary>
        public BuildVersion(BuildVersion buildVersion)
            : this(buildVersion.Major, buildVersion.Minor, buildVersion.Build, buildVersion.PlatformIdentifier)
        {
        }

        /// <summary>
        /// Parses Application.version again on every access, so it throws for the same inputs Parse
        /// throws on.
        /// </summary>
        public static BuildVersion Current => Parse(Application.version);

        public int Build { get; set; }

        public int Major { get; set; }

        public int Minor { get; set; }

        public string PlatformIdentifier { get; set; }

        public static BuildVersion Parse(string versionString)
        {
            if (versionString == null)
                throw new ArgumentNullException(nameof(versionString));
            // A leading "v" is removed, so "v0.5.2" parses the same as "0.5.2".
            if (versionString.StartsWith("v"))
                versionString = versionString.Substring(1, versionString.Length - 1);

            var identifierParts = versionString.Split(' ');
            var versionNumberParts = identifierParts[0].Split('.');

            // int.Parse throws if the second part is missing or is not a number, and TryParse
            // turns that into false.
            var minor = int.Parse(versionNumberParts[1]);
            var build = 0;
            // The optional parts stay 0 when absent, and also when unparsable, because
            // int.TryParse writes 0 on failure.
            if (versionNumberParts.Length > 2)
                int.TryParse(versionNumberParts[2], out build);
            var fix = 0;
            if (versionNumberParts.Length > 3)
                int.TryParse(versionNumberParts[3], out fix);

            string platformIdentifier = null;
            // Only the first token after the version is kept; any further space-separated tokens
            // are dropped.
            if (identifierParts.Length > 1)
                platformIdentifier = identifierParts[1];

            return new BuildVersion(minor, build, fix, platformIdentifier);
        }

        public static bool TryParse(string versionString, out BuildVersion result)
        {
            try
            {
                result = Parse(versionString);
                return true;
            }
            catch
            {
                result = null;
                return false;
            }
        }

        public string ToFullString()
        {
            // Trim removes the space left behind when PlatformIdentifier is null, giving "0.5.2"
            // rather than "0.5.2 ".
            return (ToMajorMinorBuildString() + " " + PlatformIdentifier).Trim();
        }

        public string ToMajorMinorBuildString()
        {
            return $"{ToMajorString()}.{Minor}.{Build}";
        }

        public string ToMajorMinorString()
        {
            return $"{ToMajorString()}.{Minor}";
        }

        public string ToMajorString()
        {
            // Restores the leading "0." that Parse skips, so output matches the shape Parse
            // expects.
            return $"0.{Major}";
        }

        public string ToShortestString()
        {
            // Build is never shown here, and Minor is left out when it is zero: Major 5 and Minor
            // 0 give "0.5".
            if (Minor != 0)
                return ToMajorMinorString();
            return ToMajorString();
        }

        #region Overrides

        public override string ToString()
        {
            return ToFullString();
        }

        #endregion
    }
}

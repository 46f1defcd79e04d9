using System.Collections.Generic;

namespace QuateRel.Utils
{
    /// <summary>
    /// Reads the supporters list shipped with the game (R.Supporters), the file NamesProvider
    /// names places after: one supporter a line, name, probability and tier separated by tabs.
    /// Only the name is read here; blank lines are skipped.
    /// </summary>
    public static class SupportersHelper
    {
        public static List<Supporter> GetSupporters()
        {
            var result = new List<Supporter>();
            foreach (var rawLine in R.Supporters.text.Split('\n'))
            {
                var line = rawLine.Trim('\r');
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                var segments = line.Split('\t');
                result.Add(new Supporter { Name = segments[0].Trim() });
            }
            return result;
        }

        public struct Supporter
        {
            public string Name { get; set; }
        }
    }
}

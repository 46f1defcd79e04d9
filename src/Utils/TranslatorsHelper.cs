using System.Collections.Generic;

namespace QuateRel.Utils
{
    /// <summary>
    /// Reads the translators list shipped with the game (R.Translators): one translator a line,
    /// the language and the name separated by a tab. The result groups the names by language, in
    /// the order the file gives them. Blank lines are skipped.
    /// </summary>
    public static class TranslatorsHelper
    {
        public static Dictionary<string, List<string>> GetTranslators()
        {
            var result = new Dictionary<string, List<string>>();
            foreach (var rawLine in R.Translators.text.Split('\n'))
            {
                var line = rawLine.Trim('\r');
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                var segments = line.Split('\t');
                if (segments.Length < 2)
                {
                    continue;
                }
                if (!result.TryGetValue(segments[0], out var names))
                {
                    names = new List<string>();
                    result.Add(segments[0], names);
                }
                names.Add(segments[1].Trim());
            }
            return result;
        }
    }
}

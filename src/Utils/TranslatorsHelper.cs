using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRel.Utils
{
    /// <summary>
    /// Reads the translators named in the credits from the Translators text resource, one
    /// language a line: "Language: Name, Other name". The credits caption each name with its
    /// language.
    /// </summary>
    public static class TranslatorsHelper
    {
        public static Dictionary<string, List<string>> GetTranslators()
        {
            var result = new Dictionary<string, List<string>>();
            foreach (var line in R.Translators.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = line.IndexOf(':');
                if (colon < 0)
                {
                    continue;
                }

                var language = line.Substring(0, colon).Trim();
                if (!result.TryGetValue(language, out var names))
                {
                    names = new List<string>();
                    result.Add(language, names);
                }

                names.AddRange(line.Substring(colon + 1).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0));
            }

            return result;
        }
    }
}

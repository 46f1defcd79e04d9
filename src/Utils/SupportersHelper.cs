using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRel.Utils
{
    /// <summary>
    /// Reads the supporters named in the credits from the Supporters text resource: one name a
    /// line, blank lines skipped.
    /// </summary>
    public static class SupportersHelper
    {
        public static List<Supporter> GetSupporters()
        {
            return R.Supporters.text
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x => x.Length > 0)
                .Select(x => new Supporter(x))
                .ToList();
        }
    }
}

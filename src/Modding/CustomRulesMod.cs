/*
 * Abstract base for mods that supply the custom rule keys of their pack.
 */
using System.Collections.Generic;

namespace QuateRel.Modding
{
    public abstract class CustomRulesMod
    {
        protected internal abstract IEnumerable<string> GetCustomRuleKeys();
    }
}

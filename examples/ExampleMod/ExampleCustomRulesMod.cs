using System.Collections.Generic;
using QuateRel;
using QuateRel.Modding;

namespace ExampleMod
{
    /// <summary>
    /// One custom rule, listed under the pack's title on the New game window's difficulty page.
    /// </summary>
    public class ExampleCustomRulesMod : CustomRulesMod
    {
        private static readonly Logger _logger = new Logger("ExampleMod");

        protected override IEnumerable<string> GetCustomRuleKeys()
        {
            _logger.Log("CustomRulesMod.GetCustomRuleKeys");
            return new[] { "example_mod/example_rule" };
        }
    }
}

/*
 * Gathers the custom rule keys reported by custom rules mods, grouped by pack id, so they can be
 * looked up per pack afterwards.
 */
using System.Collections.Generic;

using QuateRel.AssetManagement;

namespace QuateRel.Modding
{
    public class CustomRulesModManager : LazyManager<CustomRulesModManager>
    {
        private readonly LazyDictionary<PackId, List<string>> _packToCustomRules = new LazyDictionary<PackId, List<string>>();

        internal void Register(PackId packId, CustomRulesMod mod)
        {
            // AddRange keeps the keys in the order the mod yields them, and repeated keys are not
            // removed here.
            _packToCustomRules[packId].AddRange(mod.GetCustomRuleKeys());

            Logger.Log($"{mod.GetType().Name} registered as custom rules mod from {packId} pack.");
        }

        internal bool TryGetCustomRuleKeys(PackId packId, out List<string> keys) => _packToCustomRules.TryGetValue(packId, out keys);
    }
}

using HarmonyLib;
using QuateRel;

namespace ExampleMod
{
    /// <summary>
    /// A Harmony patch on a game method: the version the main menu shows reads "(modded)" after it.
    /// </summary>
    [HarmonyPatch(typeof(BuildVersion), nameof(BuildVersion.ToMajorMinorBuildString))]
    public static class VersionPatch
    {
        private static readonly Harmony _harmony = new Harmony("example_mod");

        public static void Apply()
        {
            if (!Harmony.HasAnyPatches("example_mod"))
                _harmony.PatchAll(typeof(VersionPatch).Assembly);
        }

        private static void Postfix(ref string __result)
        {
            __result += " (modded)";
        }
    }
}

/*
 * Static shortcuts for research UI: selecting the lab build tool and querying unlock state through
 * the research manager.
 */
using QuateRel.Game.UI.ModernUI;

namespace QuateRel.Researches {
  public static class ResearchHelper {
    public static void BuildLab() {
      Toolbar.Current.Select(0, 3);
    }

    public static float GetUnlockTime(Research research) {
      if (research == null) {
        return 0f;
      }
      return LazyManager<ResearchManager>.Current.GetCompletionTime(research);
    }

    /// <summary>
    /// A null research counts as unlocked, matching GetUnlockTime returning 0 for it.
    /// </summary>
    public static bool IsUnlocked(Research research) {
      if (research != null) {
        return LazyManager<ResearchManager>.Current.IsCompleted(research);
      }
      return true;
    }
  }
}

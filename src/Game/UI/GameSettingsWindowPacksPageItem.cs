/*
 * Base for rows in the pack list. Each subclass decides whether it matches a search query, and all
 * of them share the title and text-matching helpers.
 */
namespace QuateRel.Game.UI
{
  using AssetManagement;
  using AssetManagement.UI;
  using Modding;
  using Serialization;
  using QuateRel.UI;

  public abstract class GameSettingsWindowPacksPageItem
  {
    public abstract bool Matches(string query);

    protected static string FormatTitleString(string title, bool isPackLocal)
    {
      if (isPackLocal)
      {
        var s = S.LocalMod.ToString();
        s = "(" + s + ")";
        s = s.Colorify(UIColors.Solid.SubtleText);
        // Local packs get a muted bracketed suffix after the title.
        title += " " + s;
      }

      return title;
    }

    protected static bool Matches(string query, string s)
    {
      // Only the candidate text is lower-cased, so the query must already be lower case to match.
      // Null or empty text never matches.
      return !string.IsNullOrEmpty(s) && s.Sanitize().ToLower().Contains(query);
    }
  }
}

/*
 * Holds a theme's named colors and fills in missing colors from its chain of parent themes.
 * InheritParentTheme gets the parent from the asset library and tracks the parent's URI in the
 * cycle guard. If that parent has its own parent, it recurses first, so the parent already holds
 * its ancestors' colors. It then copies only the keys this theme lacks, so the child's values win.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Theming
{
  public class Theme
  {
    private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

    public string AssetUri { get; set; }

    public string DisplayName { get; set; }

    public string ParentThemeUri { get; set; }

    /// <summary>
    /// Dictionary.Add throws when the same key is added twice.
    /// </summary>
    public void AddColor(string key, Color color) => this._colors.Add(key, color);

    public Color GetColor(string key)
    {
      Color color;
      if (this._colors.TryGetValue(key, out color))
        return color;
      // A missing key throws instead of returning a default color.
      throw new KeyNotFoundException(key + " not found in " + this.AssetUri + ".");
    }

    internal void InheritParentTheme(AssetCycleReferenceGuard cycleReferenceGuard)
    {
      Theme parentTheme = Manager<AssetLibrary>.Current.Get<Theme>(this.ParentThemeUri);
      if (parentTheme.ParentThemeUri != null)
      {
        cycleReferenceGuard.TrackReference(this.ParentThemeUri);
        parentTheme.InheritParentTheme(cycleReferenceGuard);
      }
      this.MergeParentTheme(parentTheme);
    }

    private void MergeParentTheme(Theme parentTheme)
    {
      foreach (KeyValuePair<string, Color> color in parentTheme._colors)
      {
        if (!this._colors.ContainsKey(color.Key))
          this._colors.Add(color.Key, color.Value);
      }
    }
  }
}

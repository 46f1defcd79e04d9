/*
 * Keeps the active Theme in step with the theme setting. Initialization subscribes to the setting.
 * Each change loads the named theme, merges in its parent chain when it has one, and stores the
 * result.
 */
using System;
using QuateRel.AssetLoading;

namespace QuateRel.Theming
{
  public class ThemeManager : LazyManager<ThemeManager>
  {
    public static readonly string DefaultThemeAssetUri = "base/regular.theme";

    public Theme Theme { get; private set; }

    protected override void OnInitialize() => Manager<Settings>.Current.Theme.Subscribe(new Action<string>(this.OnThemeSettingChanged), true);

    private void OnThemeSettingChanged(string value)
    {
      string key;
      Theme theme = this.TryGetTheme(Manager<Settings>.Current.Theme.Value);
      // If the named theme fails to load, the default theme is used and the setting is reset to
      // the default URI. The cycle guard is seeded with the URI of whichever theme was chosen.
      if (theme == null)
      {
        theme = Manager<AssetLibrary>.Current.Get<Theme>(ThemeManager.DefaultThemeAssetUri);
        Manager<Settings>.Current.Theme.Value = ThemeManager.DefaultThemeAssetUri;
        key = ThemeManager.DefaultThemeAssetUri;
      }
      else
        key = Manager<Settings>.Current.Theme.Value;
      if (theme.ParentThemeUri != null)
        theme.InheritParentTheme(new AssetCycleReferenceGuard(key));
      this.Theme = theme;
    }

    /// <summary>
    /// Any exception from the asset library becomes null, which sends the caller down the fallback
    /// path.
    /// </summary>
    private Theme TryGetTheme(string assetUri)
    {
      try
      {
        return Manager<AssetLibrary>.Current.Get<Theme>(assetUri);
      }
      catch
      {
        return null;
      }
    }
  }
}

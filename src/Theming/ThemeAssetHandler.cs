/*
 * Imports .theme assets. It loads the surrogate data and builds a Theme that carries the asset
 * URI, display name and parent URI. It then adds each color, converted from Color32 to Color.
 */
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Theming
{
  public class ThemeAssetHandler : AssetHandler
  {
    public override string Extension => "theme";

    protected internal override object Import(AssetInfo assetInfo)
    {
      ThemeAssetSurrogate data = AssetHandler.LoadData<ThemeAssetSurrogate>(assetInfo);
      Theme theme = new Theme()
      {
        AssetUri = assetInfo.Uri,
        DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo),
        ParentThemeUri = data.ParentThemeUri
      };
      foreach (var color in data.Colors)
        theme.AddColor(color.Key, (Color) color.Value);
      return theme;
    }
  }
}

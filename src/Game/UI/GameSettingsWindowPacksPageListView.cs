/*
 * Builds every row from the same pack-item prefab whatever the item's concrete type, so installed
 * and missing packs share one view. Every row gets a fixed height of 32.
 */
namespace QuateRel.Game.UI
{
  using System;
  using QuateRel.UI.Controls;
  using UnityEngine;
  using Object = UnityEngine.Object;

  public class GameSettingsWindowPacksPageListView : ListView<GameSettingsWindowPacksPageItem, GameSettingsWindowPacksPageItemView>
  {
    protected override GameSettingsWindowPacksPageItemView CreateItemView(Type concreteItemType)
    {
      return Object.Instantiate(R.Game.UI.GameSettingsWindow.GameSettingsWindowPacksPagePackItemView);
    }

    protected override int GetItemViewHeight(GameSettingsWindowPacksPageItem item)
    {
      var height = 32;

      return height;
    }
  }
}

/*
 * Adds debug context-menu entries that show an asset's URI and let the user reveal its file or
 * open it. Nothing is added unless DebugSettings.AssetEditingHelper is on. AddContextMenu
 * registers AddMenuItems as the builder for a component's menu. For a VehicleRecipe asset, the
 * same three entries are added again for the first unit of its first section.
 */
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel
{
    public static class AssetEditingHelper
    {
        public static void AddContextMenu(Component component, int assetId)
        {
            if (!DebugSettings.AssetEditingHelper)
            {
                return;
            }
            ContextMenu.For(component, x => {
                AddMenuItems(x, assetId);
            });
        }

        public static void AddMenuItems(ContextMenu menu, int assetId)
        {
            void Add(ContextMenu x, int id)
            {
                x.AddItem(Manager<AssetLibrary>.Current.GetAssetUri(id));
                x.AddItem("Browse asset", () => BrowseAsset(id));
                x.AddItem("Edit asset", () => EditAsset(id));
            }
            // Checked here as well because AddMenuItems is public and can be called without going
            // through AddContextMenu.
            if (!DebugSettings.AssetEditingHelper)
            {
                return;
            }
            Add(menu, assetId);
            if (Manager<AssetLibrary>.Current.TryGet<object>(assetId, out var asset) && asset is VehicleRecipe recipe)
            {
                menu.AddSeparator();
                // Needs at least one section holding at least one unit, or the indexing throws.
                Add(menu, recipe.Sections[0].Units[0].Unit.AssetId);
            }
        }

        public static void BrowseAsset(int assetId) => FileUtils.Reveal(Manager<AssetLibrary>.Current.GetAssetInfo(assetId).FilePath);

        public static void EditAsset(int assetId) => Application.OpenURL(Manager<AssetLibrary>.Current.GetAssetInfo(assetId).FilePath);
    }
}

/*
 * One row of the change list. It shows a mesh variant's icon and asset name, adding the variant
 * key in faded text unless the key is "default". Clicking the row with any mouse button opens a
 * menu to save or revert that variant through AssetPaintToolManager, or to reveal the asset file.
 */
using UnityEngine.UI;
using QuateRel.AssetLoading;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.AssetEditing
{
    public class AssetPaintToolUIChangeListItem : ListItemView<MeshVariantReference>
    {
        private Panel _icon;
        private MeshVariantReference _item;
        private Text _text;

        public void Initialize()
        {
            _icon = this.Find<Panel>("Icon");
            _text = this.Find<Text>("TextContainer/Text");

            // Attach context menu
            ContextMenuTarget contextMenu = ContextMenu.For(this.Find<Button>(null), SetupActions);
            contextMenu.ShowOnAnyButton = true;
        }

        public override void SetItem(MeshVariantReference item)
        {
            // When Helper.Set returns false, the method returns early and the icon and text are
            // left as they are.
            if (!Helper.Set(ref _item, item))
            {
                return;
            }

            AssetInfo assetInfo = item.AssetInfo;

            RawSprite sprite = LazyManager<IconRenderer>.Current.GetRawMeshIcon(
                LazyManager<MeshVariantManager>.Current.Get(item.ToUri()));

            _icon.Texture = sprite.Texture;
            _icon.UVRect = sprite.UVRect;

            var text = assetInfo.Name;
            if (item.VariantKey != "default")
            {
                var variantColor = UnityEngine.Color.black.WithAlpha(0.4f);
                // For example, asset "Chair" with key "red" shows "Chair" followed by "#red" in
                // black at 40% alpha.
                text += StringHelper.Colorify("#" + item.VariantKey, variantColor);
            }

            SetText(_text, text, null);
        }

        private void SetupActions(ContextMenu menu)
        {
            // The handlers read _item when they are clicked, so they act on the item the row shows
            // at that moment.
            menu.AddItem("Save", () =>
            {
                LazyManager<AssetPaintToolManager>.Current.Save(_item);
            });

            menu.AddItem(StringHelper.Colorify("Revert", UIColors.Popup.DestructiveActionText), () =>
            {
                LazyManager<AssetPaintToolManager>.Current.Revert(_item);
            });

            menu.AddSeparator();

            menu.AddItem((string)S.RevealInExplorer, () =>
            {
                FileUtils.Reveal(_item.AssetInfo.FilePath);
            });
        }
    }
}

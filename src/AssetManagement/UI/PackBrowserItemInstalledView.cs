/*
 * View for the Installed state. For Steam packs it offers an uninstall button that unsubscribes
 * the item and starts the browser's loading animation; for other packs the button is hidden. The
 * button's graphic is invisible until the pointer is over the card: it is set at once on
 * activation and cross-faded on hover changes.
 */
using Steamworks;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItemInstalledView : PackBrowserItemStateView
    {
        private Button _uninstallButton;

        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            _uninstallButton = transform.Find<Button>("UninstallButton");
            // Only Steam packs can be uninstalled from here; for every other kind the button is
            // deactivated.
            switch (item.Pack)
            {
                case SteamPack steamPack:
                {
                    _uninstallButton.onClick.AddListener(() =>
                    {
                        SteamWorkshopHelper.Unsubscribe((PublishedFileId_t)steamPack.PublishedFileId);
                        // After the unsubscribe request is sent, the browser window shows its
                        // loading animation.
                        item.Window.StartLoadingAnimation();
                    });

                    Tooltip.For(_uninstallButton, S.PackBrowserItemUnsubscribeAction);

                    break;
                }

                default:
                {
                    _uninstallButton.SetActive(false);
                    break;
                }
            }

            transform.Find<Text>("Text").text = S.PackBrowserItemStateInstalled;
        }

        public override void OnActivate(bool revealControls)
        {
            base.OnActivate(revealControls);

            // Alpha is set directly, without a fade, so a view that becomes active under the
            // pointer shows the button at 1, and otherwise at 0.
            _uninstallButton.targetGraphic.color =
                _uninstallButton.targetGraphic.color.WithAlpha(revealControls ? 1.0f : 0.0f);
        }

        public override void RevealControls()
        {
            base.RevealControls();
            // The fade calls pass a duration argument of 0.1, fading to alpha 1 here and to 0 in
            // HideControls.
            _uninstallButton.targetGraphic.CrossFadeGraphicAlpha(1.0f, 0.1f);
        }

        public override void HideControls()
        {
            base.HideControls();
            _uninstallButton.targetGraphic.CrossFadeGraphicAlpha(0.0f, 0.1f);
        }
    }
}

/*
 * View for the Downloading state. Each frame it reads the Steam download progress into the shared
 * transfer progress bar, and it scrolls the base class's icon at -30 units per second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItemDownloadingView : PackBrowserItemTransferringView
    {
        private Pack _pack;
        private float _maxProgress;

        protected override float IconAnimationSpeed => -30;

        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            _pack = item.Pack;

            transform.Find<Text>("Text").text = S.PackBrowserItemStateDownloading;
        }

        public override void Update()
        {
            base.Update();

            if (_pack is SteamPack steamPack)
            {
                var progress = SteamWorkshopHelper.GetDownloadProgress(steamPack);
                // Keeps the highest progress seen, so a later reading of 0.6 after 0.7 still
                // reports 0.7. Because the maximum is never reset, the bar does not move
                // backwards.
                _maxProgress = Mathf.Max(_maxProgress, progress);
                Report(_maxProgress);
            }
        }
    }
}

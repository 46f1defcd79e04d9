/*
 * A centred window that publishes a local pack to the Steam Workshop. InitializeFrame creates the
 * content, and Initialize stores the pack before initializing that content, because the content
 * and footer read window.Pack. Publish runs a coroutine that holds the window open while the
 * upload runs. On success it opens the item's page and closes the window; on failure or
 * cancellation it hands control back through onCompleted.
 */
using System;
using System.Collections;
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetManagement.UI
{
    public class PublishPackWindow : Window
    {
        private PublishPackWindowContent _content;

        private bool _publishing;

        public LocalPack Pack { get; private set; }

        public static void ShowFor(LocalPack pack, byte[] previewData)
        {
            var window = UIManager.Current.CreateFrame<PublishPackWindow>(Anchoring.Center);
            window.Initialize(pack, previewData);
            window.Show();
        }

        private void Initialize(LocalPack pack, byte[] previewData)
        {
            Pack = pack;
            // _content is assigned only in InitializeFrame, so that must already have run.
            _content.Initialize(this, previewData);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Draggable = false;
            _content = Instantiate(R.AssetManagement.PublishPackWindowContent, Root);
        }

        protected override void OnShow()
        {
            base.OnShow();

            Overlay.ShowFor(this, false);
        }

        public override void TryClose()
        {
            // Close requests are ignored while an upload is in progress.
            if (!_publishing)
            {
                base.TryClose();
            }
        }

        public void Publish(IProgress<float> progress, Action onCompleted)
        {
            StartCoroutine(StartPublish(progress, onCompleted));
        }

        private IEnumerator StartPublish(IProgress<float> progress, Action onCompleted)
        {
            // The flag is raised before the upload starts and cleared once the promise finishes,
            // whatever the outcome.
            _publishing = true;

            var publishPackPromise = SteamWorkshopHelper.Publish(Pack, progress);
            yield return publishPackPromise;

            _publishing = false;

            // A failure shows the exception message and then falls through to onCompleted. A
            // cancellation skips straight to onCompleted. Only success opens the page, closes the
            // window and skips the callback.
            if (publishPackPromise.IsFailed)
            {
                Dialog.ShowNegativeMessage(publishPackPromise.Exception.Message);
            }
            else if (!publishPackPromise.IsCanceled)
            {
                SteamWorkshopHelper.OpenItemUrl(publishPackPromise.Result);
                Close();

                yield break;
            }

            onCompleted();
        }
    }
}

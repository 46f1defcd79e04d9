/*
 * Footer of the publish window, with three views. Publish is shown when every check passed,
 * CantPublish when any check failed, and Publishing during the upload. Clicking Publish swaps to
 * the progress view, sends progress updates to its fill and percent text, and starts the window's
 * upload. The publish button comes back only if the upload fails or is cancelled, because success
 * closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PublishPackWindowContentFooter : MonoBehaviour
    {
        private LocalPack _pack;
        private Transform _publishView;
        private Transform _publishingView;
        private PublishPackWindow _window;

        public void Initialize(PublishPackWindow window, bool canPublish)
        {
            _window = window;
            _pack = window.Pack;

            _publishView = transform.Find("Publish");
            var cantPublishView = transform.Find("CantPublish");
            _publishingView = transform.Find("Publishing");

            // Exactly one of Publish and CantPublish is active, and the Publishing view starts
            // hidden.
            _publishView.SetActive(canPublish);
            // Already-published packs get the update label; new packs get the publish label.
            _publishView.Find<Text>("Text").text = _pack.Published
                ? S.PublishPackChecklistWindowContentPublishUpdateAction
                : S.PublishPackChecklistWindowContentPublishAction;

            cantPublishView.SetActive(!canPublish);

            _publishingView.SetActive(false);

            // The click handler is attached only when publishing is allowed.
            if (canPublish)
            {
                _publishView.GetComponent<Button>().onClick.AddListener(OnPublishClick);
            }

            transform.Find<Text>("Publishing/ProgressText").text = S.PublishPackChecklistWindowPublishAction;

            transform.Find<Text>("CantPublish/Text").text = S.PublishPackChecklistWindowPublishAction;
        }

        private void OnPublishClick()
        {
            _publishView.SetActive(false);
            _publishingView.SetActive(true);

            var progressFill = _publishingView.Find<Panel>("ProgressFill");
            var progressText = _publishingView.Find<Text>("ProgressText");

            // Each progress value updates both the fill and the percent text.
            var progress = new Progress<float>();
            progress.Changed += t =>
            {
                progressFill.FillAmount = t;
                progressText.text = t.ToPercentString();
            };

            // This callback runs only after a failed or cancelled upload and restores the publish
            // button for another try.
            _window.Publish(progress, () =>
            {
                _publishView.SetActive(true);
                _publishingView.SetActive(false);
            });
        }
    }
}

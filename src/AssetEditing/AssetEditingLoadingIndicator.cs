/*
 * Builds a loading screen in code: a tinted background image, a centred "Loading..." label and a
 * thin rounded progress bar below it. The label and bar reach the base fade-out indicator through
 * the TextElement and ProgressBar overrides. InitializeFrame must run before OnSceneLoaded,
 * because OnSceneLoaded uses the background that InitializeFrame creates.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.SceneControl;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class AssetEditingLoadingIndicator : FadeOutSceneLoadingIndicator
    {
        private Image _background;
        private ProgressBar _progressBar;
        private Text _text;

        protected override ProgressBar ProgressBar => _progressBar;
        protected override Text TextElement => _text;

        /// <summary>
        /// The background is the only element here that catches raycasts, so turning it off once
        /// the scene is loaded lets clicks reach the scene while the indicator fades out.
        /// </summary>
        public override void OnSceneLoaded()
        {
            // Элемент не должен перехватывать input events.
            _background.raycastTarget = false;

            base.OnSceneLoaded();
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            _background = gameObject.AddComponent<Image>();
            _background.color = ColorHelper.FromHexString("d9d4ddff");

            var textColor = ColorHelper.FromHexString("707070ff");

            // Label (loading...)
            _text = LayoutHelper.AddUIChild(transform, "Text").AddComponent<Text>();
            _text.font = R.Fonts.OpenSans.OpenSansLight;
            _text.fontSize = 24;
            _text.alignment = TextAnchor.MiddleCenter;
            _text.text = "Loading...";
            _text.color = textColor;
            LayoutHelper.Stretch(_text.transform);
            // The label covers the whole frame, so it must not block raycasts either.
            _text.raycastTarget = false;

            // Progress bar
            _progressBar = LayoutHelper.AddUIChild(transform, "ProgressBar").AddComponent<ProgressBar>();
            _progressBar.Radius = 5f;
            _progressBar.RoundFill = true;
            _progressBar.FillColor = textColor;
            // The track is the same grey as the fill, kept at 10% alpha so the unfilled part stays
            // faint.
            _progressBar.BackgroundColor = ((Color)textColor).WithAlpha(0.1f);
            _progressBar.raycastTarget = false;
            RectTransform rectTransform = (RectTransform)_progressBar.transform;
            // The label is stretched over the frame and centred, so moving the bar 40 units down
            // puts it just below the text, as a 400 by 6 strip.
            rectTransform.anchoredPosition = new Vector2(0f, -40f);
            rectTransform.sizeDelta = new Vector2(400f, 6f);
        }
    }
}

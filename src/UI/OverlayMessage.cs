using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public class OverlayMessage : OverlayPopup
    {
        private Text _message;
        /// <summary>
        /// This is static and shared by all stacked messages. The last entry sits lowest on screen.
        /// </summary>
        private static List<OverlayMessage> _messages = new List<OverlayMessage>();

        public string Message
        {
            get => _message.text;
            set => _message.text = value;
        }
        
        /// <summary>
        /// Time in seconds for the popup to stay on screen.
        /// </summary>
        public float Lifetime { get; set; }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            _message = LayoutHelper.AddUIChild(transform, "Message").AddComponent<Text>();
            _message.font = R.Fonts.OpenSans.OpenSansRegular;
            _message.color = Color.white;
            _message.alignment = TextAnchor.MiddleCenter;

            Padding = new RectOffset(15, 15, 8, 8);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // A lifetime of zero or less keeps the message until it is closed elsewhere.
            if (Lifetime > 0)
            {
                StartCoroutine(PrepareToDie());
            }
        }

        private IEnumerator PrepareToDie()
        {
            // Unscaled time keeps the message lasting its full lifetime while the game is paused
            // or sped up.
            var deadline = Time.unscaledTime + Lifetime;
            while (Time.unscaledTime < deadline)
            {
                yield return null;
            }
            Close();
        }

        public static OverlayMessage ShowAtScreenCenter(string message, float lifetime = 2)
        {
            var frame = UIManager.Current.CreateFrame<OverlayMessage>(Anchoring.Center);
            frame.Message = message;
            frame.Lifetime = lifetime;
            frame.Show();
            return frame;
        }

        /// <summary>
        /// Shows a non-interactable OverlayMessage on screen. Automatically stacks the message on top of previously shown ones
        /// and removes it after a specified lifetime.
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        /// <param name="lifetime">The lifetime of the message in seconds (default is 2 seconds).</param>
        public static void ShowStacked(string message, float lifetime = 2f)
        {
            ShowStacked(message, 5000, lifetime);
        }
        
        /// <summary>
        /// Shows a non-interactable OverlayMessage on screen. Automatically stacks the message on top of previously shown ones
        /// and removes it after a specified lifetime.
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        /// <param name="priority">The priority of the message.</param>
        /// <param name="lifetime">The lifetime of the message in seconds (default is 2 seconds).</param>
        public static void ShowStacked(string message, int priority, float lifetime = 2f)
        {
            var frame = UIManager.Current.CreateFrame<OverlayMessage>(Anchoring.BottomCenter);
            frame.Message = message;
            frame.Lifetime = lifetime;
            frame.Priority = priority;
            frame.Show();
            // Messages shown with ShowAtScreenCenter are never added here, so they don't take part
            // in stacking.
            _messages.Add(frame);
            
            // Positions depend on each message's fitted height, which is only ready after layout
            // on the next frame.
            frame.StartCoroutine(UpdatePositionsOnNextFrame());
        }

        private void OnDestroy()
        {
            // Removing on destroy lets the remaining messages close the gap.
            _messages.Remove(this);
            UpdatePositions();
        }

        private static void UpdatePositions()
        {
            OverlayMessage previous = null;
            for (var i = _messages.Count - 1; i >= 0; i--)
            {
                var message = _messages[i];
                // The newest message sits 110 units above the bottom, and each older one goes 10
                // units above the one after it. For example, with heights of 30, the next message
                // sits at 110 + 30 + 10 = 150.
                var nextY = previous != null ? previous.RectTransform.anchoredPosition.y + previous.RectTransform.rect.height + 10f : 110f;
                message.RectTransform.anchoredPosition = new Vector2(0f, nextY);

                previous = message;
            }
        }
        
        private static IEnumerator UpdatePositionsOnNextFrame()
        {
            yield return null;
            UpdatePositions();
        }
    }
}

/*
 * Lazily created manager that owns a bottom-right HotkeyPanelFrame and adds caption rows to it.
 * Add returns the row so keys can be chained onto it, and Clear empties the container.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class HotkeyPanel : LazyManager<HotkeyPanel>
    {
        public const int UILayer = 16;

        private RectTransform _container;

        public float OffsetY
        {
            get => _container.anchoredPosition.y;
            // Setting the offset also pins the horizontal position to -10.
            set => _container.anchoredPosition = new Vector2(-10, value);
        }

        public HotkeyPanelItem Add(string caption)
        {
            var item = HotkeyPanelItem.Create(_container);
            item.SetCaption(caption);
            return item;
        }

        public void Clear()
        {
            _container.Clear(false);
        }

        protected override void OnInitialize()
        {
            var frame = UIManager.Current.CreateFrame<HotkeyPanelFrame>(Anchoring.BottomRight);
            frame.Show();
            _container = frame.RectTransform;
            OffsetY = 70;
        }
    }
}

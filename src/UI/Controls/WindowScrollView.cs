/*
 * Wraps a scroll view prefab as a UIControl. Items added through AddItem are placed under the
 * scroll content and tracked, so Clear can destroy them. MaxHeight is stored and passed to the
 * prefab's ScrollRectAutoResizer, either right away or in Initialize when it is set earlier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    public class WindowScrollView : UIControl
    {
        public int MaxHeight
        {
            get => _maxHeight;
            set
            {
                _maxHeight = value;
                ApplyMaxHeight();
            }
        }

        public void AddItem(UIControl item)
        {
            // This needs Initialize to have run, because _content is assigned there.
            this.Frame.AddControl(item, _content);

            _items.Add(item);
        }

        public void Clear(bool immediate = false)
        {
            foreach (var item in _items)
            {
                // Only items added through AddItem are destroyed, and the list is then emptied.
                item.Destroy(immediate);
            }

            _items.Clear();
        }

        public void ScrollToEnd()
        {
            _scrollRect.ScrollToEnd();
        }

        protected internal override Transform Initialize()
        {
            _scrollRect = this.Instantiate(R.UI.WindowScrollView, null);
            ApplyMaxHeight();
            _content = _scrollRect.content;
            return _scrollRect.transform;
        }

        private void ApplyMaxHeight()
        {
            // Before Initialize, the value is only stored, and Initialize applies it.
            if (_scrollRect != null)
            {
                _scrollRect.GetComponent<ScrollRectAutoResizer>().MaxHeight = _maxHeight;
            }
        }

        private ScrollRect _scrollRect;
        private List<UIControl> _items = new List<UIControl>();
        private Transform _content;
        private int _maxHeight;
    }
}

using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI
{
    /// <summary>
    /// Header row of a group in the builder window; clicking it collapses or expands the group.
    /// </summary>
    public class BuilderWindowSeparatorView : BuilderWindowItemViewBase<BuilderWindowSeparator>, IPointerClickHandler
    {
        private Text _icon;
        private BuilderWindowSeparator _item;
        private Text _text;

        public void Initialize()
        {
            _text = Find<Text>("Text");
            _icon = Find<Text>("Icon");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                _item?.Toggle();
            }
        }

        public override void Release()
        {
            base.Release();
            // A recycled view must not toggle a group it no longer shows.
            _item = null;
        }

        protected override void SetItem(BuilderWindowSeparator item)
        {
            _item = item;
            SetText(_text, item.Text);
            // Right while collapsed, down while open.
            SetText(_icon, item.Collapsed ? Fa.Solid.ChevronRight : Fa.Solid.ChevronDown);
        }
    }
}

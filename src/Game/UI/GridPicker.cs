/*
 * Shows a popup at the mouse with one clickable cell per GridPickerItem. Each cell shows a sprite
 * thumbnail, a font icon, or both, plus an optional tooltip. Pick stores the items, callback and
 * current selection on a new frame and shows it. InitializeFrame clones the grid content prefab,
 * and Prepare fills it from those stored fields. Clicking a cell plays a click, closes the popup
 * and then hands the chosen item to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class GridPicker : Popup
    {
        public class GridPickerItem
        {
            public FontIcon? Icon { get; set; }
            public Sprite Thumb { get; set; }
            public string Tooltip { get; set; }
        }

        private static readonly Color SelectedColor = ColorHelper.FromHexString("c6f993");
        private ScrollRect _list;
        private IEnumerable<GridPickerItem> _items;
        private Action<GridPickerItem> _callback;
        private GridPickerItem _selectedItem;

        /// <summary>
        /// Prepare matches the selection by reference, so selectedItem highlights a cell only if it
        /// is the same instance that appears in items; the fields are assigned before Show so
        /// Prepare finds them set.
        /// </summary>
        public static GridPicker Pick(IEnumerable<GridPickerItem> items, Action<GridPickerItem> callback, GridPickerItem selectedItem = null)
        {
            var picker = UIManager.Current.CreateFrame<GridPicker>(Input.mousePosition);
            picker._items = items;
            picker._callback = callback;
            picker._selectedItem = selectedItem;
            picker.Show();
            return picker;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Interactable = true;
            _list = Instantiate(R.Game.UI.GridPickerContent, ContentContainer);
        }

        protected override void Prepare()
        {
            base.Prepare();
            Overlay.ShowFor(this, Color.clear, true);
            // Each item gets its own activated clone of the prefab's Template child, placed under
            // the scroll view's content.
            var template = _list.transform.Find("Template");
            var content = _list.content;
            foreach (var item in _items)
            {
                var container = Instantiate(template, content);
                container.SetActive(true);
                var itemTransform = container.Find("Item");
                if (!string.IsNullOrEmpty(item.Tooltip))
                {
                    var tooltipTarget = itemTransform.gameObject.GetOrAddComponent<TooltipTarget>();
                    tooltipTarget.Text = item.Tooltip;
                    tooltipTarget.LockBelow(-40f);
                }
                if (item == _selectedItem)
                    itemTransform.GetComponent<Graphic>().color = SelectedColor;
                var thumb = container.Find("Item/Thumb").GetComponent<Image>();
                var icon = container.Find("Item/Icon").GetComponent<Text>();
                // Thumb and icon are toggled independently, so an item with neither shows an empty
                // cell and an item with both shows both.
                thumb.SetActive(item.Thumb != null);
                icon.SetActive(item.Icon != null);
                if (item.Thumb != null)
                    thumb.sprite = item.Thumb;
                if (item.Icon != null)
                    icon.SetFontIcon(item.Icon.Value);
                // The foreach variable is captured fresh on each pass, so each button reports its
                // own item to the callback.
                container.GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    Manager<SoundManager>.Current.PlayOnce(new Sound { Clip = R.Audio.Raw.SoftClicks.Sclick1 }, null);
                    Close();
                    _callback?.Invoke(item); 
                });
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            Manager<SoundManager>.Current.PlayOnce(new Sound { Clip = R.Audio.Raw.SoftClicks.Sclick1 }, null);
        }
    }
}

/*
 * Generic grid picker popup: an optional header cell for a default value, then a separator, then a
 * grid of cells built from a typed item template. Pick creates the frame at the mouse, runs
 * Initialize to build the header and the GridPickerExContent grid, then shows it. OnShow and
 * OnClose forward to the grid and the header so their cells can react. A click on a cell or on the
 * header closes the popup, runs the matching callback, then plays the click sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class GridPickerEx : Popup
    {
        private GridPickerExContent _content;
        private GridPickerExDefaultValueItem _headerItem;
        public bool HasSelection { get; private set; }

        public static GridPickerEx Pick<T>(IEnumerable<T> items, Vector2 cellSize, int columns, GridPickerExItem<T> template, Action<T> callback, Func<T, bool> selectedPredicate = null)
        {
            // Passing null for the default template means no header row, separator or default
            // callback is set up.
            return Pick(items, cellSize, columns, template, callback, selectedPredicate, null, null, null);
        }

        public static GridPickerEx Pick<T>(IEnumerable<T> items, Vector2 cellSize, int columns, GridPickerExItem<T> template, Action<T> callback, Func<T, bool> selectedPredicate, GridPickerExDefaultValueItem defaultTemplate, Action defaultCallback, Func<bool> defaultSelectedPredicate)
        {
            var picker = UIManager.Current.CreateFrame<GridPickerEx>(Input.mousePosition);
            // Initialize has to run before Show because OnShow calls into _content, which
            // Initialize creates. The items are copied to a list so their count can go to the grid
            // and they are enumerated only once.
            picker.Initialize(items.ToList(), cellSize, columns, template, callback, selectedPredicate, defaultTemplate, defaultCallback, defaultSelectedPredicate);
            picker.Show();
            return picker;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Background = Color.clear;
        }

        protected internal override void OnClose()
        {
            base.OnClose();
            _content.OnHide();
            _headerItem?.OnHide();
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            _content.OnShow();
            _headerItem?.OnShow();
        }

        protected override void Prepare()
        {
            base.Prepare();
            Interactable = true;
            Overlay.ShowFor(this, Color.clear, true);
        }

        protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
        {
			var layoutGroup = base.SetupContentLayoutGroup(transform);
			// Forcing child width expansion makes the header, the separator and the grid stretch
			// to the popup's full width.
			layoutGroup.childForceExpandWidth = true;
			return layoutGroup;
        }

		private static void PlayClickSound()
		{
			Manager<SoundManager>.Current.PlayOnce(new Sound { Clip = R.Audio.Raw.SoftClicks.Sclick1 }, null);
		}
        
        private void Initialize<T>(IList<T> items, Vector2 cellSize, int columnsCount, GridPickerExItem<T> template, Action<T> callback, Func<T, bool> selectedPredicate, GridPickerExDefaultValueItem defaultTemplate, Action defaultCallback, Func<bool> defaultSelectedPredicate)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            
            if (template == null)
                throw new ArgumentNullException(nameof(template));

#region Header
            if (defaultTemplate != null)
            {
                var container = Instantiate(R.Game.UI.GridPickerExHeader, ContentContainer).transform;
                container.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Close();
                    defaultCallback?.Invoke();
                    PlayClickSound();
                });
                _headerItem = Instantiate(defaultTemplate, container);
                // A missing defaultSelectedPredicate leaves the header unselected.
                _headerItem.Initialize(defaultSelectedPredicate?.Invoke() ?? false);
                Instantiate(R.UI.Separator, ContentContainer);
            }
#endregion

#region Content
            _content = Instantiate(R.Game.UI.GridPickerExContent, ContentContainer);
            // The header flag makes the grid drop its top corners so it meets the header row above
            // it.
            _content.Initialize(this, cellSize, columnsCount, items.Count, defaultTemplate != null);
            // The selection predicate runs exactly once per item here, and the stored pairs feed
            // both HasSelection and AddItem. With no predicate every item is unselected and
            // HasSelection is false; the header's state never counts toward HasSelection.
            var itemsAndSelections = items.Select(x => (x, selectedPredicate?.Invoke(x) ?? false)).ToList();
            HasSelection = itemsAndSelections.Any(x => x.Item2);
            foreach (var item in itemsAndSelections)
            {
                _content.AddItem(item.Item1, template, item.Item2, () =>
                {
                    Close();
                    callback?.Invoke(item.Item1);
                    PlayClickSound();
                });
            }
#endregion
        }
    }
}

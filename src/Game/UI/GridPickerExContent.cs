/*
 * Lays out picker cells in a GridLayoutGroup inside a ScrollRect and reports a preferred size
 * equal to the whole grid, so the enclosing layout sizes the popup to fit every row and column.
 * Initialize sets the cell size, column count and item count before any layout pass reads them.
 * AddItem then clones item templates into the grid. Pointer enter and exit, and show and hide, are
 * forwarded to every grid child, and each child must carry a GridPickerExItem.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    [RequireComponent(typeof(ScrollRect))]
    public class GridPickerExContent : MonoBehaviour, ILayoutElement, IPointerEnterHandler, IPointerExitHandler
    {
        private GridLayoutGroup _grid;
        private GridPickerEx _gridPicker;
        private int _itemsCount;
        private GridPickerExItem _selectedItem;

        /// <summary>
        /// A value of -1 leaves these properties unset. Priority 1 lets this component's preferred
        /// sizes win over priority-0 layout elements on the same object.
        /// </summary>
        public float flexibleHeight => -1;
        public float flexibleWidth => -1;
        public int layoutPriority => 1;
        public float minHeight => -1;
        public float minWidth => -1;
        public float preferredHeight { get; private set; }
        public float preferredWidth { get; private set; }

        /// <summary>
        /// The grid is looked up on the ScrollRect's content on first use and cached afterwards.
        /// </summary>
        private GridLayoutGroup Grid => _grid ?? (_grid = FindGrid());

        public void AddItem<T>(T item, GridPickerExItem<T> template, bool selected, Action callback)
        {
            var listItem = Instantiate(template, Grid.transform);
            listItem.GridPicker = _gridPicker;
            listItem.Initialize(item, selected);
            // The cell's Selected event runs the picker's callback, which closes the popup and
            // reports the item.
            listItem.Selected += () => callback();
            if (selected)
                _selectedItem = listItem;
        }

        public void CalculateLayoutInputHorizontal()
        {
            var columnsCount = Grid.constraintCount;
            // Example: 5 columns of 44 with zero padding and spacing 4 give 5 * 44 + 4 * 4 = 236.
            preferredWidth = Grid.padding.left + Grid.padding.right + columnsCount * Grid.cellSize.x + (columnsCount - 1) * Grid.spacing.x;
        }

        public void CalculateLayoutInputVertical()
        {
            // Integer division rounded up: with 7 items and 5 columns this gives 2, and with 5 items
            // it gives 1.
            var rowsCount = (_itemsCount - 1) / Grid.constraintCount + 1;
            // With zero items and more than one column, (0 - 1) / columns truncates to 0, so
            // rowsCount is still 1.
            preferredHeight = Grid.padding.top + Grid.padding.bottom + rowsCount * Grid.cellSize.y + (rowsCount - 1) * Grid.spacing.y;
        }

        public void Initialize(GridPickerEx gridPicker, Vector2 cellSize, int columnsCount, int itemsCount, bool expectHeader)
        {
            _gridPicker = gridPicker;
            Grid.cellSize = cellSize;
            Grid.constraintCount = columnsCount;
            GetComponent<QuateRel.UI.Panel>().EnabledCorners = expectHeader ? QuateRel.UI.PanelCorners.AllButTop : QuateRel.UI.PanelCorners.All;
            _itemsCount = itemsCount;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (Transform child in Grid.transform)
                child.GetComponent<GridPickerExItem>().OnPointerEnterGrid();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            foreach (Transform child in Grid.transform)
                child.GetComponent<GridPickerExItem>().OnPointerExitGrid();
        }

        internal void OnHide()
        {
            foreach (Transform child in Grid.transform)
                child.GetComponent<GridPickerExItem>().OnHide();
        }

        internal void OnShow()
        {
            foreach (Transform child in Grid.transform)
                child.GetComponent<GridPickerExItem>().OnShow();
        }

        private GridLayoutGroup FindGrid()
        {
            return GetComponent<ScrollRect>().content.GetComponent<GridLayoutGroup>();
        }
    }
}

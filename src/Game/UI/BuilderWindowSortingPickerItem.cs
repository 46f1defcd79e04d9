/*
 * A single row in the sorting picker. Initialize fills in the row's label and icon, hooks the
 * button click to the callback, and subscribes the row to the picker content's SortingChanged
 * event. On each change, the row shows its order icon only when its own sorting type is the active
 * one, and tints its icon with the selected or deselected colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class BuilderWindowSortingPickerItem : MonoBehaviour
    {
        private readonly Color _deselectedColor = ColorHelper.FromHexString("0000004D");

        private readonly Color _selectedColor = ColorHelper.FromHexString("83CF18ff");

        private readonly FontIcon _sortingIconAscending = FontIcon.Fa6Solid("\uF885");
        private readonly FontIcon _sortingIconDescending = FontIcon.Fa6Solid("\uF160");

        private Text _iconText;
        private Text _sortingIconText;
        public BuilderWindowSortingType BuilderWindowSortingType { get; private set; }

        public void Initialize(BuilderWindowSortingPickerContent content,
            BuilderWindowSortingType builderWindowSortingType, FontIcon icon ,string text,
            Action<BuilderWindowSortingType> callback)
        {
            // The row subscribes before _iconText and _sortingIconText are assigned, so content
            // must not raise SortingChanged until Initialize has returned.
            content.SortingChanged += OnSortingTypeSelected;
            BuilderWindowSortingType = builderWindowSortingType;

            transform.Find<Text>("Name").text = text;

            _iconText = transform.Find<Text>("Icon");
            _iconText.SetFontIcon(icon);

            _sortingIconText = transform.Find<Text>("SortingIcon");

            // The click passes this row's own sorting type to the callback. The property is set
            // only in Initialize.
            GetComponent<Button>().onClick.AddListener(() => callback(BuilderWindowSortingType));
        }

        private void OnSortingTypeSelected(BuilderWindowSortingType builderWindowSortingType,
            BuilderWindowSortingOrder builderWindowSortingOrder)
        {
            // The order icon is updated on every row, including hidden ones, so it is already
            // correct when a row becomes the active one.
            _sortingIconText.SetActive(builderWindowSortingType == BuilderWindowSortingType);
            _sortingIconText.SetFontIcon(builderWindowSortingOrder == BuilderWindowSortingOrder.Ascending
                ? _sortingIconAscending
                : _sortingIconDescending);
            _iconText.color = builderWindowSortingType == BuilderWindowSortingType ? _selectedColor : _deselectedColor;
        }
    }
}

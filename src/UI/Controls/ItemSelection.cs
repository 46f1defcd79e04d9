using System;
using UnityEngine;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// Multi-selection over the items of a list, driven by row checkboxes. A click toggles one
	/// item; Shift+click sets the whole range from the previous click to the same state; holding
	/// the button and moving over other rows paints that state onto them. SelectionChanged is
	/// raised once for every item whose state changes.
	/// </summary>
	public class ItemSelection<T>
	{
		private readonly IItemSource<T> _items;
		private readonly UniqueList<T> _selectedItems = new UniqueList<T>();
		private bool _anchorSet;
		private T _anchor;
		private bool _dragging;
		private bool _dragValue;

		public ItemSelection(IItemSource<T> items)
		{
			_items = items ?? throw new ArgumentNullException(nameof(items));
		}

		public event Action<T, bool> SelectionChanged;

		public ImmutableUniqueList<T> SelectedItems => _selectedItems.ToImmutableUniqueList();

		public ItemSelectionState State
		{
			get
			{
				if (_selectedItems.Count == 0)
				{
					return ItemSelectionState.None;
				}
				return _selectedItems.Count == _items.Count ? ItemSelectionState.All : ItemSelectionState.Partial;
			}
		}

		public void DeselectAll()
		{
			var selected = _selectedItems.ToArray();
			_selectedItems.Clear();
			foreach (var item in selected)
			{
				SelectionChanged?.Invoke(item, false);
			}
		}

		public bool IsItemSelected(T item)
		{
			return _selectedItems.Contains(item);
		}

		/// <summary>
		/// Moving over a row with the button still held continues a drag started on a checkbox.
		/// </summary>
		public void OnPointerEnter(T item)
		{
			if (IsDragging())
			{
				SetSelected(item, _dragValue);
			}
		}

		/// <summary>
		/// Toggles the item and starts a drag that gives later rows the same state. With Shift and
		/// an earlier click in the list, every item between the two takes that state too.
		/// </summary>
		public void OnToggleClick(T item)
		{
			var value = !IsItemSelected(item);
			if (InputHelper.Shift && _anchorSet && _items.Contains(_anchor) && _items.Contains(item))
			{
				var from = _items.IndexOf(_anchor);
				var to = _items.IndexOf(item);
				for (var i = Mathf.Min(from, to); i <= Mathf.Max(from, to); i++)
				{
					SetSelected(_items[i], value);
				}
			}
			else
			{
				SetSelected(item, value);
			}
			_anchor = item;
			_anchorSet = true;
			_dragging = true;
			_dragValue = value;
		}

		public void OnToggleDrag(T item)
		{
			if (IsDragging())
			{
				SetSelected(item, _dragValue);
			}
		}

		/// <summary>
		/// Drops from the selection the items the source no longer holds, after it was refilled.
		/// </summary>
		public void RefreshItems()
		{
			foreach (var item in _selectedItems.ToArray())
			{
				if (!_items.Contains(item))
				{
					_selectedItems.QuickRemove(item);
					SelectionChanged?.Invoke(item, false);
				}
			}
			if (_anchorSet && !_items.Contains(_anchor))
			{
				_anchorSet = false;
				_anchor = default;
			}
		}

		public void SelectAll()
		{
			for (var i = 0; i < _items.Count; i++)
			{
				SetSelected(_items[i], true);
			}
		}

		/// <summary>
		/// A drag lasts while the left button stays down after a checkbox click.
		/// </summary>
		private bool IsDragging()
		{
			if (_dragging && !Input.GetMouseButton(0))
			{
				_dragging = false;
			}
			return _dragging;
		}

		private void SetSelected(T item, bool value)
		{
			var changed = value ? _selectedItems.Add(item) : _selectedItems.QuickRemove(item);
			if (changed)
			{
				SelectionChanged?.Invoke(item, value);
			}
		}
	}
}

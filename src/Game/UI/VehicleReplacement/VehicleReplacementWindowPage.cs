using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI.VehicleReplacement
{
	/// <summary>
	/// One tab of the vehicle replacement window: the replacement recipes of one vehicle type,
	/// with the money threshold, a button to set up a new replacement and a menu to pause or
	/// remove them all. Changes only mark the page dirty; it rebuilds once in LateUpdate.
	/// </summary>
	public class VehicleReplacementWindowPage : UIBehaviuorEx
	{
		private bool _countDirty;
		private bool _itemsDirty;
		private Transform _itemsContainer;
		private Transform _placeholder;
		private Transform _scrollView;
		private VehicleType _vehicleType;
		private VehicleReplacementWindow _window;

		public Vector2 CellSize => GetCellSize();

		public int ThumbScale { get; private set; }

		public void Initialize(VehicleReplacementWindow window, VehicleType vehicleType, int thumbScale)
		{
			_window = window;
			_vehicleType = vehicleType;
			ThumbScale = thumbScale;

			transform.Find<Text>("Header/Threshold/Label").text = S.VehicleReplacementThreshold;
			var thresholdPicker = transform.Find<VehicleReplacementWindowPageThresholdPicker>("Header/Threshold/Picker");
			thresholdPicker.Initialize(vehicleType);
			Tooltip.For(thresholdPicker, S.VehicleReplacementThresholdTooltip);

			var startNewButton = transform.Find<Button>("Header/StartNewButton");
			transform.Find<Text>("Header/StartNewButton/Text").text = S.VehicleReplacementStartNew;
			startNewButton.onClick.AddListener(() => CreateVehicleReplacementRecipeWindow.ShowFor(_window, _vehicleType));
			ButtonHelper.Setup(startNewButton);

			var moreButton = transform.Find<Button>("Header/MoreButton");
			ContextMenu.For(moreButton, PickerBehavior.DropdownToLeft, menu =>
			{
				menu.AddItem(S.VehicleReplacementPauseAll, PauseAll);
				menu.AddItem(S.VehicleReplacementRemoveAll.ToString().Colorify(UIColors.Popup.DestructiveActionText),
					() => Dialog.ShowNegativeConfirmation(S.VehicleReplacementRemoveAllReplacements, RemoveAll));
			});

			_placeholder = transform.Find("Placeholder");
			transform.Find<Text>("Placeholder/Text").text = S.VehicleReplacementWindowPlaceholder;
			_scrollView = transform.Find("ScrollView");
			_itemsContainer = transform.Find("ScrollView/Viewport/Content");
			FillItems();
		}

		/// <summary>
		/// The recipes changed: the list is rebuilt on the next LateUpdate.
		/// </summary>
		public void MarkDirty()
		{
			_itemsDirty = true;
		}

		/// <summary>
		/// One recipe changed in place (paused or resumed): only the tab's count is refreshed.
		/// </summary>
		public void MarkItemDirty()
		{
			_countDirty = true;
		}

		private void FillItems()
		{
			_itemsDirty = false;
			_itemsContainer.Clear();
			var recipes = LazyManager<VehicleReplacementManager>.Current.GetAll();
			var any = false;
			for (var i = 0; i < recipes.Count; i++)
			{
				var recipe = recipes[i];
				if (recipe.VehicleType != _vehicleType)
				{
					continue;
				}
				Instantiate(R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowPageItem, _itemsContainer).Initialize(this, recipe);
				any = true;
			}
			// With no recipes only the placeholder shows.
			_placeholder.gameObject.SetActive(!any);
			_scrollView.gameObject.SetActive(any);
			InvalidateCount();
		}

		/// <summary>
		/// Thumbnail cells are as wide as the formation tiles of the create-recipe window.
		/// </summary>
		private Vector2 GetCellSize()
		{
			switch (_vehicleType)
			{
				case VehicleType.Car:
					return new Vector2(180f, 81f);
				case VehicleType.Train:
					return new Vector2(372f, 77f);
				default:
					throw new InvalidEnumArgumentException();
			}
		}

		/// <summary>
		/// The tab shows how many replacements of this type are running (not paused).
		/// </summary>
		private void InvalidateCount()
		{
			_countDirty = false;
			var recipes = LazyManager<VehicleReplacementManager>.Current.GetAll();
			var count = 0;
			for (var i = 0; i < recipes.Count; i++)
			{
				if (recipes[i].VehicleType == _vehicleType && !recipes[i].IsPaused)
				{
					count++;
				}
			}
			_window.OnItemsCountChanged(_vehicleType, count);
		}

		private void LateUpdate()
		{
			if (_itemsDirty)
			{
				FillItems();
			}
			else if (_countDirty)
			{
				InvalidateCount();
			}
		}

		private void PauseAll()
		{
			foreach (Transform child in _itemsContainer)
			{
				var item = child.GetComponent<VehicleReplacementWindowPageItem>();
				if (item != null)
				{
					item.SetRecipeIsPaused(true);
				}
			}
		}

		private void RemoveAll()
		{
			var recipes = LazyManager<VehicleReplacementManager>.Current.GetAll().ToList();
			foreach (var recipe in recipes)
			{
				if (recipe.VehicleType == _vehicleType)
				{
					LazyManager<VehicleReplacementManager>.Current.Remove(recipe);
				}
			}
		}
	}
}

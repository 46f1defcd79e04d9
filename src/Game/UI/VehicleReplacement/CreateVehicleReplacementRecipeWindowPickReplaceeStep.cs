/*
 * Shows step one of three in the replacement recipe window: a grid with one item per distinct
 * consist among real, unwrecked vehicles of the window's vehicle type, with how many vehicles
 * share it, most common first. Initialize must set Window before anything else, because the cell
 * size and the consist query both read Window.VehicleType. Vehicle manager change events only
 * raise a dirty flag, and LateUpdate rebuilds the grid at most once per frame however many events
 * arrive. Each item keeps a reference back to this step so it can read the cell width, thumbnail
 * scale and window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class CreateVehicleReplacementRecipeWindowPickReplaceeStep : UIBehaviuorEx
	{
		private GridLayoutGroup _itemsContainer;

		/// <summary>
		/// Set by vehicle manager events and cleared at the start of FillItems, so a burst of
		/// changes leads to one rebuild in the next LateUpdate.
		/// </summary>
		private bool _itemsDirty;

		private Transform _placeholder;

		private Transform _scrollView;

		public Vector2 CellSize => GetCellSize();

		public int ThumbScale => GetThumbScale();

		public CreateVehicleReplacementRecipeWindow Window { get; private set; }

		public void Initialize(CreateVehicleReplacementRecipeWindow window)
		{
			Window = window;
			base.transform.Find<Text>("Header/Step").text = S.StepN.Format(1, 3).ToUpper();
			base.transform.Find<Text>("Header/Text").text = S.VehicleReplacementPickReplacee;
			base.transform.Find<ButtonEx>("Header/WindowCloseButton").onClick.AddListener(window.TryClose);
			_placeholder = base.transform.Find("Placeholder");
			base.transform.Find<Text>("Placeholder/Text").text = S.VehicleReplacementPickReplaceePlaceholder;
			_scrollView = base.transform.Find("ScrollView");
			_itemsContainer = base.transform.Find<GridLayoutGroup>("ScrollView/Viewport/Content");
			_itemsContainer.cellSize = GetCellSize();
			// The subscription is removed in OnDestroyEx only when sceneLoaded is true.
			LazyManager<VehicleManager>.Current.Changed += OnVehicleManagerChanged;
			FillItems();
		}

		protected override void OnDestroyEx(bool sceneLoaded)
		{
			if (sceneLoaded)
			{
				LazyManager<VehicleManager>.Current.Changed -= OnVehicleManagerChanged;
			}
		}

		private void FillItems()
		{
			_itemsDirty = false;
			// Old items are cleared first, so each rebuild replaces the whole grid.
			_itemsContainer.transform.Clear();
			List<(VehicleConsist, int)> consists = GetConsists();
			bool flag = consists.Count > 0;
			foreach (var item in consists)
			{
				UnityEngine.Object.Instantiate(R.Game.UI.VehicleReplacementWindow.CreateVehicleReplacementRecipeWindowPickReplaceeStepItem, _itemsContainer.transform).Initialize(this, item.Item1, item.Item2);
			}
			// With no consists, the placeholder text shows instead of the scroll view.
			_placeholder.SetActive(!flag);
			_scrollView.SetActive(flag);
		}

		/// <summary>
		/// Cars get 180 by 81 cells and trains 372 by 77; any other vehicle type throws
		/// InvalidEnumArgumentException.
		/// </summary>
		private Vector2 GetCellSize()
		{
			float GetWidth(VehicleType vehicleType)
			{
				return (float)(vehicleType switch
				{
					VehicleType.Car => 180, 
					VehicleType.Train => 372, 
					_ => throw new InvalidEnumArgumentException(), 
				});
			}
			float GetHeight(VehicleType vehicleType)
			{
				return (float)(vehicleType switch
				{
					VehicleType.Car => 81, 
					VehicleType.Train => 77, 
					_ => throw new InvalidEnumArgumentException(), 
				});
			}
			return new Vector2(GetWidth(Window.VehicleType), GetHeight(Window.VehicleType));
		}

		private List<(VehicleConsist, int)> GetConsists()
		{
			IEnumerable<VehicleConsist> enumerable = from x in LazyManager<VehicleManager>.Current.GetAll(Window.VehicleType).ToList()
				where x.IsReal && !x.IsWrecked
				select x.Consist;
			bool groupByStorages = LazyManager<VehicleReplacementManager>.Current.Defaults.GroupByStorages;
			// With GroupByStorages on, the key is the full consist hash. With it off, the key is
			// only Hash.Units, so three vehicles with the same units but different storages become
			// one row with count 3. The first consist of each group stands for the whole group.
			// OrderBy is stable, so groups with equal counts keep their first-seen order.
			return (from x in enumerable.GroupBy(delegate(VehicleConsist x)
				{
					return groupByStorages ? ((int)x.Hash) : x.Hash.Units;
				})
				select (x.First(), x.Count()) into x
				orderby x.Item2 descending
				select x).ToList();
		}

		private int GetThumbScale()
		{
			return Window.VehicleType switch
			{
				VehicleType.Car => 25, 
				VehicleType.Train => 16, 
				_ => throw new InvalidEnumArgumentException(), 
			};
		}

		/// <summary>
		/// Rebuilding here rather than in the event handler batches every change from the frame
		/// into one FillItems call.
		/// </summary>
		private void LateUpdate()
		{
			if (_itemsDirty)
			{
				FillItems();
			}
		}

		private void OnVehicleManagerChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
		{
			_itemsDirty = true;
		}
	}
}

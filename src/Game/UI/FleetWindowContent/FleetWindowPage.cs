/*
 * Builds one fleet-window tab for a single vehicle type. Initialize wires the header labels, route
 * filter picker, sort buttons, list view, selection and footer around one shared vehicle list.
 * ResetRows refills that list from the vehicle manager, keeping real vehicles that pass the route
 * filter, then sorts it and refreshes the selection and rows. Rebuilds follow tab select,
 * timespan, filter or sort changes, and also run in Update when OnVehiclesChanged has flagged the
 * list or the periodic timer fires. Selection changes only set a flag, so LateUpdate updates the
 * header checkbox and raises SelectionChanged at most once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI.FleetWindowContent.Comparers;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.FleetWindowContent
{
	public class FleetWindowPage : MonoBehaviour, IWindowTabSelectHandler, IWindowTabDeselectHandler
	{
		public event Action SelectionChanged;

		public FleetWindowListView Rows { get; private set; }
		public ItemSelection<Vehicle> Selection { get; private set; }
		public int ThumbScale { get; private set; }
		public float ThumbViewWidthOffset { get; private set; }
		/// <summary>
		/// Counts the filtered rows, not every vehicle of the type.
		/// </summary>
		public int TotalVehiclesCount => this._vehicles.Count;
		public Button UnitsSortButton { get; private set; }
		public VehicleType VehicleType { get; private set; }
		public FleetWindow Window { get; private set; }
		
		private Button _cargoSortButton;
		private CheckBox _checkBox;
		private Button _costsSortButton;
		private FleetWindowPageFooter _footer;
		private Button _nameSortButton;
		private Button _profitSortButton;
		private Transform _routeFilterActiveIcon;
		private Button _routeSortButton;
		private Button _wearSortButton;
		
		/// <summary>
		/// An empty set means no filtering. FilterByRoute leaves at most one route here, but the
		/// picker toggles routes in and out, so several can be active at once.
		/// </summary>
		private readonly HashSet<VehicleRoute> _routeFilter = new HashSet<VehicleRoute>();
		/// <summary>
		/// One list instance backs both the list view's item source and the selection. ResetRows
		/// clears and refills it in place, so neither has to be rebuilt.
		/// </summary>
		private readonly List<Vehicle> _vehicles = new List<Vehicle>();
		
		private bool _selectionDirty;
		private FleetWindowPage.Sort _sort;
		private bool _vehiclesDirty;
		
		/// <summary>
		/// Replaces the whole filter with the given route. Passing null clears the filter, so every
		/// real vehicle is shown.
		/// </summary>
		public void FilterByRoute(VehicleRoute route)
		{
			this._routeFilter.Clear();
			if (route != null)
			{
				this._routeFilter.Add(route);
			}
			this.OnFilterRouteChanged();
		}

		public void Initialize(FleetWindow window, VehicleType vehicleType, int thumbScale, float thumbViewWidthOffset)
		{
			this.Window = window;
			this.VehicleType = vehicleType;
			this.ThumbScale = thumbScale;
			this.ThumbViewWidthOffset = thumbViewWidthOffset;
			
			// Setup header
			this._checkBox = base.transform.Find<CheckBox>("Header/CheckBox");
			this._checkBox.Clicked += new Action(this.Toggle);
			// Widens the Units header by the same offset that Initialize receives for the
			// thumbnails.
			base.transform.Find<LayoutElement>("Header/Units").preferredWidth += this.ThumbViewWidthOffset;
			base.transform.Find<Text>("Header/Costs").text = S.Costs.ToUpper();
			base.transform.Find<Text>("Header/Profit").text = S.Earnings.ToUpper();
			base.transform.Find<Text>("Header/RouteContainer/Route/Text").text = S.Route.ToUpper();
			base.transform.Find<Text>("Header/Name/Text").text = S.Vehicle.ToUpper();
			
			Button button = base.transform.Find<Button>("Header/RouteContainer/FilterButtonContainer/FilterButton");
			// The picker asks RouteFilterSelectedPredicate which routes to show as selected,
			// toggles a route through OnFilterRoutePicked, and clears the filter through
			// ResetRouteFilter.
			VehicleRouteFilterPicker.For(button, PickerBehavior.DropdownToRight, VehicleType, RouteFilterSelectedPredicate, OnFilterRoutePicked, ResetRouteFilter);
			Tooltip.For(button, S.FilterRowsTooltip);
			this._routeFilterActiveIcon = base.transform.Find("Header/RouteContainer/FilterButtonContainer/FilterActiveIcon");
			this.InvalidateRouteFilterActiveIcon();
			// Hides the Wear header when wear is disabled. Its sort button is still wired in
			// SetupSortControls.
			base.transform.Find("Header/Wear").SetActive(VehicleWearHelper.IsWearEnabled());
			// This sets _sort, whose comparer ResetRows needs for its first rebuild.
			this.SetupSortControls();
			
			// Setup rows
			ListItemSource<Vehicle> listItemSource = new ListItemSource<Vehicle>(this._vehicles);
			this.Rows = base.transform.Find<FleetWindowListView>("ListView");
			this.Rows.Initialize(this, listItemSource);
			this.Selection = new ItemSelection<Vehicle>(listItemSource);
			
			// Highlights the row only when a view exists for the item; items without a view are
			// skipped. The page-level update is always deferred through the dirty flag.
			this.Selection.SelectionChanged += new Action<Vehicle, bool>(delegate(Vehicle item, bool selected)
			{
				FleetWindowPageRow fleetWindowPageRow;
				if (this.Rows.TryGetItemView(item, out fleetWindowPageRow))
				{
					fleetWindowPageRow.SetSelected(selected);
				}
				this.MarkSelectionDirty();
			});
			
			// Setup footer
			this._footer = base.transform.Find<FleetWindowPageFooter>("Footer");
			this._footer.Initialize(this);
		}

		public void OnDeselect()
		{
			this._footer.OnPageDeselect();
		}

		public void OnSelect()
		{
			this.ResetRows();
		}

		public void OnTimespanChanged()
		{
			this.ResetRows();
		}

		public void OnVehiclesChanged()
		{
			// Only flags the list. The next Update performs a single rebuild, however many changes
			// arrived in the frame.
			this._vehiclesDirty = true;
		}

		/// <summary>
		/// The base comparison is reversed: it calls Compare(y, x). If the comparer ranks x before
		/// y, x ends up after y. Ties go to the vehicle with the later BuyTime first. When inverse
		/// is true, the whole result is negated, which flips both orders.
		/// </summary>
		private static FleetWindowPage.Sort CreateSort(FleetWindowPage.SortByColumn sortByColumn, IComparer<Vehicle> comparer, bool inverse)
		{
			Comparer<Vehicle> comparer2 = Comparer<Vehicle>.Create(delegate (Vehicle x, Vehicle y)
			{
				int num = comparer.Compare(y, x);
				if (num == 0)
				{
					num = y.BuyTime.CompareTo(x.BuyTime);
				}
				if (!inverse)
				{
					return num;
				}
				return -num;
			});
			return new FleetWindowPage.Sort(sortByColumn, comparer2, inverse);
		}

		private void InvalidateRouteFilterActiveIcon()
		{
			this._routeFilterActiveIcon.SetActive(this._routeFilter.Count > 0);
		}

		private void LateUpdate()
		{
			if (this._selectionDirty)
			{
				// The checkbox is checked only for the All state, so a partial selection shows it
				// unchecked.
				this._checkBox.IsChecked = this.Selection.State == ItemSelectionState.All;
				Action selectionChanged = this.SelectionChanged;
				if (selectionChanged != null)
				{
					selectionChanged();
				}
				this._selectionDirty = false;
			}
		}

		private void MarkSelectionDirty()
		{
			this._selectionDirty = true;
		}

		private void OnFilterRouteChanged()
		{
			this.ResetRows();
			this.InvalidateRouteFilterActiveIcon();
		}

		private void OnFilterRoutePicked(VehicleRoute route)
		{
			// Remove returns false when the route was absent, so a pick adds a route that is
			// absent and removes one that is present.
			if (!this._routeFilter.Remove(route))
			{
				this._routeFilter.Add(route);
			}
			this.OnFilterRouteChanged();
		}

		private void OnSortChanged()
		{
			// Restyles all seven buttons so the previously active column loses its highlight and
			// reversed icon.
			this.OnSortChanged(this._nameSortButton, FleetWindowPage.SortByColumn.Name);
			this.OnSortChanged(this.UnitsSortButton, FleetWindowPage.SortByColumn.Units);
			this.OnSortChanged(this._cargoSortButton, FleetWindowPage.SortByColumn.Cargo);
			this.OnSortChanged(this._routeSortButton, FleetWindowPage.SortByColumn.Route);
			this.OnSortChanged(this._profitSortButton, FleetWindowPage.SortByColumn.Profit);
			this.OnSortChanged(this._costsSortButton, FleetWindowPage.SortByColumn.Costs);
			this.OnSortChanged(this._wearSortButton, FleetWindowPage.SortByColumn.Wear);
			this.ResetRows();
		}

		private void OnSortChanged(Button sortButton, FleetWindowPage.SortByColumn sortByColumn)
		{
			// The active column's button gets white at 40% alpha; every other column's button is
			// fully transparent.
			Color clear = Color.white.WithAlpha(0f);
			Color color = Color.white.WithAlpha(0.4f);
			sortButton.SetColors(new Color?(this._sort.ByColumn == sortByColumn ? color : clear), default, default, default);
			// The reversed icon appears only on the active column when Inverse is set; every other
			// button shows the plain sort icon.
			sortButton.transform.Find<Text>("Icon").SetFontIcon(FontIcon.Ketizoloto(this._sort.ByColumn == sortByColumn ? this._sort.Inverse ? I.SortReversed : I.Sort : I.Sort));
		}

		private void ResetRouteFilter()
		{
			this._routeFilter.Clear();
			this.InvalidateRouteFilterActiveIcon();
			this.ResetRows();
		}

		private void ResetRows()
		{
			this._vehicles.Clear();
			// Reads the manager's vehicles for this page's type on every rebuild.
			ImmutableList<Vehicle> all = LazyManager<VehicleManager>.Current.GetAll(this.VehicleType);
			for (int i = 0; i < all.Count; i++)
			{
				Vehicle vehicle = all[i];
				if (vehicle.IsReal)
				{
					if (this._routeFilter.Count == 0 || this._routeFilter.Contains(vehicle.Route))
					{
						this._vehicles.Add(vehicle);
					}
				}
			}
			// Sorting happens before both refreshes, so the selection and the rows see the final
			// order.
			this._vehicles.Sort(this._sort.Comparer);
			this.Selection.RefreshItems();
			this.Rows.RefreshItems(false);
			this.MarkSelectionDirty();
			// Clears the pending OnVehiclesChanged flag, because this rebuild already picked up
			// the change.
			this._vehiclesDirty = false;
		}

		private bool RouteFilterSelectedPredicate(VehicleRoute route)
		{
			return this._routeFilter.Contains(route);
		}

		private void SetSort(FleetWindowPage.SortByColumn sortByColumn, IComparer<Vehicle> comparer)
		{
			// Clicking the active, non-inverted column inverts it. Any other click starts
			// non-inverted. Example: Name, then Name again gives inverted; a third click gives
			// normal; clicking Profit after that gives normal.
			bool inverse = this._sort.ByColumn == sortByColumn && !this._sort.Inverse;
			this._sort = FleetWindowPage.CreateSort(sortByColumn, comparer, inverse);
			this.OnSortChanged();
		}

		private void SetupSortControls()
		{
			this._nameSortButton = base.transform.Find<Button>("Header/Name/Text/SortButton");
			this._nameSortButton.onClick.AddListener(delegate()
			{
				this.SetSort(FleetWindowPage.SortByColumn.Name, AlphanumericComparers.VehicleByName);
			});
			Tooltip.For(this._nameSortButton, S.SortRowsTooltip);
			this.UnitsSortButton = base.transform.Find<Button>("Header/Units/SortButton");
			this.UnitsSortButton.onClick.AddListener(delegate()
			{
				this.SetSort(FleetWindowPage.SortByColumn.Units, new VehicleConsistComparer());
			});
			Tooltip.For(this.UnitsSortButton, S.SortRowsTooltip);
			this._cargoSortButton = base.transform.Find<Button>("Header/Cargo/SortButton");
			this._cargoSortButton.onClick.AddListener(delegate()
			{
				this.SetSort(FleetWindowPage.SortByColumn.Cargo, new VehicleCargoComparer());
			});
			Tooltip.For(this._cargoSortButton, S.SortRowsTooltip);
			this._routeSortButton = base.transform.Find<Button>("Header/RouteContainer/Route/Text/SortButton");
			this._routeSortButton.onClick.AddListener(delegate()
			{
				this.SetSort(FleetWindowPage.SortByColumn.Route, AlphanumericComparers.VehicleByRouteName);
			});
			Tooltip.For(this._routeSortButton, S.SortRowsTooltip);
			this._profitSortButton = base.transform.Find<Button>("Header/Profit/SortButton");
			this._profitSortButton.onClick.AddListener(delegate()
			{
				// The selector reads Window.Timespan each time two vehicles are compared. A
				// rebuild after a timespan change therefore sorts by the new period without
				// clicking again.
				this.SetSort(FleetWindowPage.SortByColumn.Profit, new VehicleGenericComparer<double>((Vehicle x) => x.MoneyEarnedCounter.GetValue(this.Window.Timespan)));
			});
			Tooltip.For(this._profitSortButton, S.SortRowsTooltip);
			this._costsSortButton = base.transform.Find<Button>("Header/Costs/SortButton");
			this._costsSortButton.onClick.AddListener(delegate()
			{
				this.SetSort(FleetWindowPage.SortByColumn.Costs, new VehicleGenericComparer<double>((Vehicle x) => x.RunningCostsCounter.GetValue(this.Window.Timespan)));
			});
			Tooltip.For(this._costsSortButton, S.SortRowsTooltip);
			this._wearSortButton = base.transform.Find<Button>("Header/Wear/SortButton");
			this._wearSortButton.onClick.AddListener(delegate()
			{
				// Compares vehicles by the Wear of the unit that GetMaxWearUnit returns.
				this.SetSort(FleetWindowPage.SortByColumn.Wear, new VehicleGenericComparer<float>((Vehicle x) => x.GetMaxWearUnit().Wear));
			});
			Tooltip.For(this._wearSortButton, S.SortRowsTooltip);
			// The initial sort is by name and non-inverted. Only the name button is styled here.
			this._sort = FleetWindowPage.CreateSort(FleetWindowPage.SortByColumn.Name, AlphanumericComparers.VehicleByName, false);
			this.OnSortChanged(this._nameSortButton, FleetWindowPage.SortByColumn.Name);
		}

		private void Toggle()
		{
			// A click while checked deselects everything. From an unchecked state, partial or
			// empty, it selects all.
			if (this._checkBox.IsChecked)
			{
				this.Selection.DeselectAll();
				return;
			}
			this.Selection.SelectAll();
		}

		private void Update()
		{
			// Rebuilds when OnVehiclesChanged has flagged the list, and whenever
			// TimeHelper.OncePerUnscaledTime(1.0, 0.0) returns true.
			if (TimeHelper.OncePerUnscaledTime(1.0, 0.0) || this._vehiclesDirty)
			{
				this.ResetRows();
			}
		}

		/// <summary>
		/// An immutable description of the sort. SetSort replaces it wholesale rather than mutating
		/// it.
		/// </summary>
		private readonly struct Sort
		{
			public Sort(SortByColumn byColumn, IComparer<Vehicle> comparer, bool inverse)
			{
				ByColumn = byColumn;
				Comparer = comparer;
				Inverse = inverse;
			}
			
			public SortByColumn ByColumn { get; }
			public IComparer<Vehicle> Comparer { get; }
			public bool Inverse { get; }
		}
		
		private enum SortByColumn
		{
			Name,
			Units,
			Cargo,
			Route,
			Profit,
			Costs,
			Wear
		}
	}
}

/*
 * Step two of three: it lists the routes used by vehicles that match the chosen replacee, with a
 * vehicle count for each, and lets the user tick the routes the recipe should cover. Rows, header
 * checkbox and continue button all work from one ItemSelection built over the _items list. The
 * selection's SelectionChanged event keeps the button and header checkbox in step. Initialize has
 * to find the header row before FillItems, which writes the total, and the continue button before
 * SelectAll, whose handler updates it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class CreateVehicleReplacementRecipeWindowPickRoutesStep : UIBehaviuorEx
	{
		public class PickRoutesItem
		{
			public VehicleRoute Route { get; }

			public PickRoutesItem(VehicleRoute route)
			{
				Route = route;
			}
		}

		private CheckBox _checkBox;

		private Button _continueButton;

		private Text _continueButtonText;

		private Transform _itemsContainer;

		private ItemSelection<PickRoutesItem> _selection;

		private Text _vehiclesText;

		private CreateVehicleReplacementRecipeWindow _window;

		/// <summary>
		/// The same list instance backs the selection's item source, so rows added in FillItems can
		/// be selected.
		/// </summary>
		private readonly List<PickRoutesItem> _items = new List<PickRoutesItem>();

		public void Initialize(CreateVehicleReplacementRecipeWindow window)
		{
			_window = window;
			base.transform.Find<Text>("Header/Step").text = S.StepN.Format(2, 3).ToUpper();
			base.transform.Find<Text>("Header/Text").text = S.VehicleReplacementSelectRoutes;
			base.transform.Find<ButtonEx>("Header/WindowCloseButton").onClick.AddListener(window.TryClose);
			_selection = new ItemSelection<PickRoutesItem>(new ListItemSource<PickRoutesItem>(_items));
			_selection.SelectionChanged += delegate
			{
				OnSelectedChanged();
			};
			InitializeHeaderRow();
			_itemsContainer = base.transform.Find("Body/ScrollView/Viewport/Content");
			FillItems();
			_continueButton = base.transform.Find<Button>("ContinueButton");
			_continueButton.onClick.AddListener(OnContinueButtonClick);
			_continueButtonText = base.transform.Find<Text>("ContinueButton/Text");
			_selection.SelectAll();
		}

		private void FillItems()
		{
			_itemsContainer.Clear();
			VehicleConsist replacee = _window.Replacee;
			bool groupByStorages = LazyManager<VehicleReplacementManager>.Current.Defaults.GroupByStorages;
			ImmutableList<Vehicle> immutableList = LazyManager<VehicleManager>.Current.GetAll(_window.VehicleType);
			// A vehicle matches when its unit lineup equals the replacee's. When GroupByStorages
			// is on, the full hash must match instead, so storages count as well.
			List<Vehicle> list = immutableList.ToList().Where((Vehicle x) => (!groupByStorages) ? (x.Consist.Hash.Units == replacee.Hash.Units) : (x.Consist.Hash == replacee.Hash)).ToList();
			int num = 0;
			int num2 = 0;
			// The factory returns 0, so the first increment for a route starts from zero.
			LazyDictionary<VehicleRoute, int> lazyDictionary = new LazyDictionary<VehicleRoute, int>((VehicleRoute _) => 0);
			foreach (Vehicle item in list)
			{
				VehicleRoute route = item.Route;
				if (route == null)
				{
					// num2 counts matching vehicles with no route; num counts every matching
					// vehicle. For example, five matches with two unrouted and three on route A
					// give a no-route row of 2, a row for A with 3, and a header total of 5.
					num2++;
				}
				else
				{
					lazyDictionary[route]++;
				}
				num++;
			}
			// The no-route row has a null Route and is placed before all named routes.
			if (num2 > 0)
			{
				PickRoutesItem noRouteItem = new PickRoutesItem(null);
				UnityEngine.Object.Instantiate(R.Game.UI.VehicleReplacementWindow.CreateVehicleReplacementRecipeWindowPickRoutesStepItem, _itemsContainer).Initialize(noRouteItem, num2, _selection);
				_items.Add(noRouteItem);
			}
			ImmutableList<VehicleRoute> routes = LazyManager<VehicleRouteManager>.Current.Routes;
			// Routes are shown in name order, and only routes used by at least one matching
			// vehicle get a row.
			foreach (VehicleRoute route2 in routes.ToList().OrderBy((VehicleRoute x) => x, AlphanumericComparers.VehicleRouteByName).ToList())
			{
				int num3 = lazyDictionary[route2];
				if (num3 > 0)
				{
					PickRoutesItem routeItem = new PickRoutesItem(route2);
					UnityEngine.Object.Instantiate(R.Game.UI.VehicleReplacementWindow.CreateVehicleReplacementRecipeWindowPickRoutesStepItem, _itemsContainer).Initialize(routeItem, num3, _selection);
					_items.Add(routeItem);
				}
			}
			_vehiclesText.text = num.Nicify();
		}

		private void InitializeHeaderRow()
		{
			_checkBox = base.transform.Find<CheckBox>("HeaderRow/CheckBox");
			_checkBox.Clicked += Toggle;
			base.transform.Find<Text>("HeaderRow/Text").text = S.Route.ToUpper();
			_vehiclesText = base.transform.Find<Text>("HeaderRow/Vehicles/Text");
		}

		private void InvalidateContinueButton()
		{
			// Continue is enabled whenever at least one row is selected. When nothing is selected,
			// its label changes to the prompt to select routes.
			bool flag = _selection.State != ItemSelectionState.None;
			_continueButton.interactable = flag;
			ButtonColor buttonColor = (flag ? UIColors.PrimaryActionButton.Positive : UIColors.PrimaryActionButton.Disabled);
			_continueButton.targetGraphic.color = buttonColor.Background;
			_continueButtonText.color = buttonColor.Foreground;
			_continueButtonText.text = ((!flag) ? S.VehicleReplacementSelectRoutes : S.Continue);
		}

		private void OnContinueButtonClick()
		{
			// The picked list holds null for the no-route row, if that row is selected.
			_window.OnRoutesPicked((from x in _selection.SelectedItems.ToList()
				select x.Route).ToList());
		}

		private void OnSelectedChanged()
		{
			InvalidateContinueButton();
			// The header box is ticked only when every row is selected.
			_checkBox.IsChecked = _selection.State == ItemSelectionState.All;
		}

		private void Toggle()
		{
			// A ticked header clears the selection. Otherwise all rows are selected, so a partial
			// selection becomes a full one.
			if (_checkBox.IsChecked)
			{
				_selection.DeselectAll();
			}
			else
			{
				_selection.SelectAll();
			}
		}
	}
}

/*
 * One row in the route-picking step: a checkbox, a route badge and the count of matching vehicles
 * on that route. Clicks, drags and pointer-enter events go to the shared ItemSelection, which
 * decides what gets selected. The row only mirrors the result in its own checkbox.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class CreateVehicleReplacementRecipeWindowPickRoutesStepItem : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler
	{
		private CheckBox _checkBox;

		private CreateVehicleReplacementRecipeWindowPickRoutesStep.PickRoutesItem _route;

		private ItemSelection<CreateVehicleReplacementRecipeWindowPickRoutesStep.PickRoutesItem> _selection;

		public void Initialize(CreateVehicleReplacementRecipeWindowPickRoutesStep.PickRoutesItem pickRoutesItem, int count, ItemSelection<CreateVehicleReplacementRecipeWindowPickRoutesStep.PickRoutesItem> selection)
		{
			_route = pickRoutesItem;
			_selection = selection;
			// Every row subscribes to the shared selection's event, and OnSelectionChanged ignores
			// events for other rows.
			_selection.SelectionChanged += OnSelectionChanged;
			_checkBox = base.transform.Find<CheckBox>("CheckBox");
			// The checkbox does not toggle itself. It asks the selection to toggle this row, and
			// the state returns through OnSelectionChanged.
			_checkBox.Clicked += delegate
			{
				selection.OnToggleClick(_route);
			};
			_checkBox.Dragged += delegate
			{
				selection.OnToggleDrag(_route);
			};
			// For the no-route row, pickRoutesItem.Route is null.
			base.transform.Find<VehicleRouteBadgeView>("RouteWrapper/Route").Initialize(pickRoutesItem.Route);
			base.transform.Find<Text>("Vehicles/Text").text = count.Nicify();
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			_selection.OnPointerEnter(_route);
		}

		private void OnSelectionChanged(CreateVehicleReplacementRecipeWindowPickRoutesStep.PickRoutesItem route, bool selected)
		{
			// Rows are matched by reference to their PickRoutesItem, because each row has its own
			// instance.
			if (route == _route)
			{
				_checkBox.IsChecked = selected;
			}
		}
	}
}

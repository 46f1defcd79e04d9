/*
 * Shows a scrollable popup that lists the vehicle routes of one vehicle type, plus a leading entry
 * for no route, and reports the chosen route through a callback. For attaches a
 * VehicleRoutePickerTarget to a component and passes the vehicle type and callback to the picker's
 * Initialize through Setup. Initialize activates a RouteHighlightTool and builds one
 * VehicleRoutePickerItem per entry, and the tool and the popup close each other. Each item
 * highlights its route through that tool while the pointer is over it. Route items also offer a
 * context menu to show vehicles, rename or remove the route, and each action closes the picker
 * first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Researches;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI
{
    public class VehicleRoutePicker : ScrollablePopup
    {
        /// <summary>
        /// Reuses the target component already on the object if there is one, so repeated calls on
        /// the same component update its behavior instead of adding a second target.
        /// </summary>
        public static VehicleRoutePickerTarget For(Component target, PickerBehavior behavior, VehicleType vehicleType, Action<VehicleRoute> callback)
        {
            var targetInstance = target.gameObject.GetOrAddComponent<VehicleRoutePickerTarget>();

            targetInstance.Behavior = behavior;
            targetInstance.Setup(x => x.Initialize(vehicleType, callback));

            return targetInstance;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Background = UIColors.Solid.HeroBackground;
        }

        protected override void Prepare()
        {
            Overlay.ShowFor(this, Color.clear, true);

            base.Prepare();
        }

        private void Initialize(VehicleType vehicleType, Action<VehicleRoute> callback)
        {
            var routeHighlightTool = new RouteHighlightTool();

            // Closing is wired both ways. Deactivating the tool closes the popup, and closing the
            // popup clears the tool only while it is still the active tool and not already
            // deactivating, which keeps the two handlers from re-entering each other.
            routeHighlightTool.OnDeactivate += () => Close();

            Closed += () =>
            {
                if (UIManager.Current.Tool == routeHighlightTool && !routeHighlightTool.Deactivating)
                {
                    UIManager.Current.SetTool(null, false);
                }
            };

            UIManager.Current.SetTool(routeHighlightTool, false);

            var routes = LazyManager<VehicleRouteManager>.Current.Routes;

            // Filters a snapshot of the manager's routes to the requested vehicle type and orders
            // them by name with the VehicleRouteByName comparer.
            var vehicleRoutes = routes.ToList()
                .Where(x => x.VehicleType == vehicleType)
                .OrderBy(x => x, AlphanumericComparers.VehicleRouteByName)
                .ToList();

            // The first row carries a null route, which the item renders as the individual-route
            // entry. Picking it passes null to the callback.
            InstantiateItem().Initialize(null, () =>
            {
                callback(null);

                Close();
            });

            foreach (var route in vehicleRoutes)
            {
                // Each lambda captures the current loop variable, so every row reports its own
                // route. The callback runs before the popup closes.
                InstantiateItem().Initialize(route, () =>
                {
                    callback(route);

                    Close();
                });
            }
        }

        /// <summary>
        /// Items are parented under ContentContainer, which lets ClosePicker find this picker by
        /// walking up the hierarchy.
        /// </summary>
        VehicleRoutePickerItem InstantiateItem() =>
            Instantiate(R.Game.UI.VehicleRoutePickerItem, ContentContainer);
    }

    /// <summary>
    /// One row of the picker. A null route gives an outlined, semi-transparent label with no
    /// vehicle count and no more-button. A real route gets its color as the background, its vehicle
    /// count and a context menu on the more-button.
    /// </summary>
    public class VehicleRoutePickerItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private VehicleRoute _route;
        private Button _moreButton;

        public void Initialize(VehicleRoute route, Action callback)
        {
            _route = route;

            var stroke = transform.Find<Graphic>("NameWrapper/Stroke");
            var background = transform.Find<Graphic>("NameWrapper/Background");
            var name = transform.Find<Text>("NameWrapper/Name");

            name.text = (route?.Name ?? S.IndividualRoute).ToUpper();
            name.color = (route != null) ? Color.white : UIColors.Solid.SemiTransparentText;

            _moreButton = transform.Find<Button>("MoreButton");

            if (route != null)
            {
                stroke.SetActive(false);

                background.color = route.Color;
                background.SetActive(true);

                var vehiclesIcon = transform.Find<Text>("Vehicles/Icon");
                var vehiclesText = transform.Find<Text>("Vehicles/Text");

                var vehiclesCount = route.Vehicles.Count;

                vehiclesText.text = vehiclesCount.Nicify();

                // A route with no vehicles shows its count and icon in the destructive-action
                // color.
                if (vehiclesCount == 0)
                {
                    vehiclesText.color = vehiclesIcon.color = UIColors.Popup.DestructiveActionText;
                }

                ContextMenu.For(_moreButton, PickerBehavior.OverlayToRight, SetupMoreActionsMenu);
            }
            else
            {
                stroke.SetActive(true);
                background.SetActive(false);

                transform.Find("Vehicles").SetActive(false);
                _moreButton.SetActive(false);
            }

            // Each call adds another click listener, and the picker calls Initialize once per
            // instantiated item.
            GetComponent<Button>().onClick.AddListener(() => callback());
        }

        void SetupMoreActionsMenu(ContextMenu menu)
        {
            menu.AddItem(S.RouteShowVehicles, () =>
            {
                ClosePicker();

                FleetWindow.ShowUnique().FilterByRoute(_route);
            });

            menu.AddItem(S.ContextMenuRename, () =>
            {
                ClosePicker();

                RouteHelper.RenameRoute(_route);
            });

            menu.AddItem(S.Remove.ToString().Colorify(UIColors.Popup.DestructiveActionText), () =>
            {
                ClosePicker();

                // Removal first detaches every vehicle from the route and then removes the route
                // from the manager. The loop walks a copied list, so it does not depend on how
                // VehicleRoute.Set changes the route's own vehicle collection.
                Dialog.ShowNegativeConfirmation(() =>
                {
                    var vehicles = _route.Vehicles.ToList();

                    for (var i = 0; i < vehicles.Count; i++)
                    {
                        VehicleRoute.Set(vehicles[i], null);
                    }

                    LazyManager<VehicleRouteManager>.Current.Remove(_route);
                })
                .AlignTo(_moreButton.GetComponent<RectTransform>());
            });
        }

        /// <summary>
        /// Changes the highlight only when the active tool is a RouteHighlightTool. Hovering the
        /// null entry sets the highlight to null.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (UIManager.Current.Tool is RouteHighlightTool tool)
            {
                tool.RouteToHighlight = _route;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (UIManager.Current.Tool is RouteHighlightTool tool)
            {
                tool.RouteToHighlight = null;
            }
        }

        void ClosePicker() =>
            transform.GetComponentInParent<VehicleRoutePicker>()
                .Close();
    }

    /// <summary>
    /// Binds the picker type to the generic PickerTarget used by VehicleRoutePicker.For.
    /// </summary>
    public class VehicleRoutePickerTarget : PickerTarget<VehicleRoutePicker> { }
}

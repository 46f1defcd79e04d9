/*
 * Draws the header of a route group in the station overview and handles both a real route and a
 * null route. For a route it shows the route colour, a vehicle count and a More menu offering
 * show-in-fleet, rename and remove. Without a route it shows the individual-route label in a
 * semi-transparent colour and hides the count and the menu. For a real route, the name is re-read
 * about once a second, so a rename appears without rebuilding the header.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.Tracks.Tasks;
using QuateRel.UI.Windows;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StationWindowOverviewTabVehiclesGroupHeader : UnityEngine.MonoBehaviour
    {
        private UnityEngine.UI.Button _moreButton;
        private UnityEngine.UI.Text _nameText;
        private VehicleRoute _route;

        public void Initialize(VehicleRoute route)
        {
            this._route = route;
            UnityEngine.UI.Graphic component1 = this.transform.Find<UnityEngine.UI.Graphic>("NameWrapper/Stroke");
            UnityEngine.UI.Graphic component2 = this.transform.Find<UnityEngine.UI.Graphic>("NameWrapper/Background");
            this._nameText = this.transform.Find<UnityEngine.UI.Text>("NameWrapper/Wrapper/Name");
            this.InvalidateRouteName();
            this._nameText.color = this._route != null
                ? UnityEngine.Color.white
                : UIColors.Solid.SemiTransparentText;
            this._moreButton = this.transform.Find<UnityEngine.UI.Button>("MoreButton");
            if (route != null)
            {
                UnityEngine.UI.Text component3 = this.transform.Find<UnityEngine.UI.Text>("Vehicles/Icon");
                UnityEngine.UI.Text component4 = this.transform.Find<UnityEngine.UI.Text>("Vehicles/Text");
                component1.SetActive(false);
                component2.color = route.Color;
                component2.SetActive(true);
                this._nameText.GetComponent<TextReveal>().BackgroundColor = route.Color;
                // With zero vehicles, both the icon and the count text are painted in the
                // destructive-action colour.
                int count = route.Vehicles.Count;
                component4.text = count.Nicify();
                if (count == 0)
                    component3.color = component4.color = UIColors.Popup.DestructiveActionText;
                // The menu is built on demand by SetupMoreActionsMenu, which uses the route
                // without a null check. It is attached only in this non-null branch.
                ContextMenu.For(this._moreButton, PickerBehavior.OverlayToRight, this.SetupMoreActionsMenu);
            }
            else
            {
                component1.SetActive(true);
                component2.SetActive(false);
                this.transform.Find("Vehicles").SetActive(false);
                this._moreButton.SetActive(false);
            }
        }

        private void InvalidateRouteName()
        {
            // A null route falls back to the individual-route string; the name is upper-cased
            // either way.
            this._nameText.text = (this._route?.Name ?? (string)S.IndividualRoute).ToUpper();
        }

        private void SetupMoreActionsMenu(ContextMenu menu)
        {
            menu.AddItem((string)S.RouteShowVehicles, (System.Action)(() =>
            {
                FleetWindow.ShowUnique().FilterByRoute(this._route);
            }));
            menu.AddItem((string)S.ContextMenuRename, (System.Action)(() =>
            {
                RouteHelper.RenameRoute(this._route);
            }));
            menu.AddItem(S.Remove.ToString().Colorify(UIColors.Popup.DestructiveActionText), (System.Action)(() =>
            {
                // Removal first asks for confirmation, with the dialog aligned to the More button.
                QuateRel.UI.Windows.Dialog.ShowNegativeConfirmation(
                    (System.Action)(() =>
                    {
                        // Vehicles are copied to a list first, so the loop does not walk the
                        // route's own collection while detaching vehicles from it. After that, the
                        // route itself is removed from the manager.
                        List<QuateRel.Tracks.Vehicle> vehicleList = this._route.Vehicles.ToList();
                        for (int index = 0; index < vehicleList.Count; ++index)
                            VehicleRoute.Set(vehicleList[index], null);
                        LazyManager<VehicleRouteManager>.Current.Remove(this._route);
                    })).AlignTo(this._moreButton.GetComponent<UnityEngine.RectTransform>());
            }));
        }

        private void Update()
        {
            // A null-route header never refreshes. Otherwise the name is re-read on a fixed
            // one-second schedule of unscaled time.
            if (this._route == null || !TimeHelper.OncePerUnscaledTime(1.0, 0.0))
                return;
            this.InvalidateRouteName();
        }
    }
}

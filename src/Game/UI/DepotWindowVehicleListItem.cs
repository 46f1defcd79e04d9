/*
 * Shows one vehicle row in a depot window, with unit thumbnails, an on/off toggle, a storage view,
 * the name and a route badge. Initialize ties the row to its window and vehicle and subscribes to
 * name changes, which OnDestroy removes again. Update runs every frame as a Unity message and is
 * also called once from Initialize. It refreshes the route badge only when the route or its name
 * changes, and shows the configure and sell buttons only for disabled vehicles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class DepotWindowVehicleListItem : MonoBehaviour, IVehiclePickerToolTarget, IEventSystemHandler, IPointerDownHandler
    {
        /// <summary>
        /// Scratch buffer of icon keys, cleared and refilled in InitializeThumbs.
        /// </summary>
        private readonly List<IconRenderer.VehicleUnitIconKey> _temp = new List<IconRenderer.VehicleUnitIconKey>();

        public VehicleEnabledToggle OnOffToggle;
        public Graphic RoutePanel;
        public Text RouteText;
        public TooltipTarget RouteTooltipTarget;
        public Button SellButton;
        public Button SetupCog;
        public DepotWindowVehicleListItemStoragesView StoragesView;
        public Text Text;

        public RectTransform UnitThumbsContainer;

        private VehicleRoute _route;

        /// <summary>
        /// Last seen route name, compared along with the route reference to detect renames.
        /// </summary>
        private string _routeName;

        private DepotWindow _window;

        public Vehicle Vehicle { get; private set; }

        public void Configure()
        {
            _window.StartEditingVehicle(Vehicle);
        }

        public void Initialize(DepotWindow window, Vehicle vehicle)
        {
            _window = window;
            Vehicle = vehicle;
            InitializeThumbs(vehicle);
            OnOffToggle.Initialize(vehicle);
            UpdateName();
            StoragesView.Initialize(vehicle);
            RouteTooltipTarget.DynamicText = () => vehicle.Route.Name;
            vehicle.NameChanged += OnNameChanged;
            Tooltip.For(SetupCog, S.ConfigureVehicle);
            Tooltip.For(SellButton, S.Sell);
            Update();
        }

        /// <summary>
        /// Opens the vehicle window on press unless a vehicle picker tool is active, so picking a
        /// vehicle does not also open its window.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!(UIManager.Current.Tool is VehiclePickerTool))
            {
                VehicleWindow.ShowFor(Vehicle);
            }
        }

        public void Sell()
        {
            Dialog.ShowConfirmation(string.Format(S.SellForConfirmation, Vehicle.Name,
                    "<b><color=#89b454>" + UIFormat.Money.Format(Vehicle.GetPrice(true)) + "</color></b>"),
                delegate
                {
                    // The vehicle is checked again when the dialog is confirmed, then sold through
                    // the depot, and the coin sound plays.
                    if (Vehicle != null)
                    {
                        _window.Location.Depot.SellVehicle(Vehicle);
                        Manager<SoundManager>.Current.PlayOnce(new Sound
                        {
                            Clip = R.Audio.Raw.Coins
                        });
                    }
                });
        }

        public void Update()
        {
            // Either a different route or a renamed route updates the badge; a null route hides
            // the panel.
            if (_route != Vehicle.Route || _routeName != Vehicle.Route?.Name)
            {
                _route = Vehicle.Route;
                if (_route == null)
                {
                    RoutePanel.SetActive(false);
                }
                else
                {
                    RoutePanel.SetActive(true);
                    RoutePanel.color = _route.Color;
                    RouteText.text = _route.Name.ToUpper();
                }

                _routeName = Vehicle.Route?.Name;
            }

            SetupCog.SetActive(!Vehicle.IsEnabled);
            SellButton.SetActive(!Vehicle.IsEnabled);
            // The route tooltip is enabled only when the uppercase name is wider than its text
            // box.
            RouteTooltipTarget.enabled = RouteText.preferredWidth > RouteText.rectTransform.rect.width;
        }

        private void InitializeThumbs(Vehicle vehicle)
        {
            // Sets the thumb area height from the window (32 for trains, 50 otherwise) and
            // arranges one icon per unit, keyed by asset, flip and livery.
            UnitThumbsContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _window.ThumbContainerHeight);
            ImmutableList<VehicleUnit> units = vehicle.Units;
            _temp.Clear();
            for (int i = 0; i < units.Count; i++)
            {
                VehicleUnit vehicleUnit = units[i];
                _temp.Add(new IconRenderer.VehicleUnitIconKey
                {
                    AssetId = vehicleUnit.AssetId,
                    Flipped = vehicleUnit.Flipped,
                    Livery = vehicleUnit.LiveryName
                });
            }

            VehicleIconHelper.Arrange(_temp, UnitThumbsContainer, _window.ThumbScale, _window.ItemWidth);
        }

        private void OnDestroy()
        {
            Vehicle.NameChanged -= OnNameChanged;
        }

        private void OnNameChanged()
        {
            UpdateName();
        }

        private void UpdateName()
        {
            Text.text = Vehicle.Name;
        }
    }
}

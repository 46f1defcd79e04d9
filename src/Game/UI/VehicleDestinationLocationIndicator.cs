/*
 * Shows a floating badge label for one vehicle station or depot location. Instances come from For,
 * which creates the indicator and attaches a badge whose icon and text are later filled from the
 * location. Each update recolours the badge. Every read of IsVisible recomputes visibility from
 * the location's state, the active builder tool and the visibility settings. Pointer events keep
 * UnderCursor current, and a click opens the location's window. Initialize is private and called
 * only from For, and all other members read the _location and badge texts it sets.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Tools.Builder;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    [UsedImplicitly]
    public class VehicleDestinationLocationIndicator :
        LabelIndicator,
        IPointerEnterHandler,
        IPointerExitHandler
    {
        private Text _iconText;

        private VehicleDestinationLocation _location;

        private Text _nameText;

        /// <summary>
        /// Plain flag set from outside; it only matters for dead locations, where true keeps the
        /// company colour instead of the dead colour.
        /// </summary>
        public bool Highlight { get; set; }

        public override bool IsVisible => GetIsVisible();

        /// <summary>
        /// Set by pointer enter and exit events, and also cleared when the indicator is
        /// deactivated.
        /// </summary>
        public bool UnderCursor { get; private set; }

        public static VehicleDestinationLocationIndicator For(
            VehicleDestinationLocation location)
        {
            var indicator = Create<VehicleDestinationLocationIndicator>();
            indicator.Initialize(location);
            return indicator;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            UnderCursor = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            UnderCursor = false;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            // Dead and not highlighted gives DeadColor; every other combination gives the current
            // company's colour. This runs every update, so the colour follows state changes
            // without any extra invalidation.
            BadgeLabelComponent.BackgroundColor = _location.IsDead && !Highlight ?
                GameColors.DeadColor :
                Company.Current.Color;
        }

        protected override Vector3 GetWorldPosition()
        {
            return _location.HintPosition;
        }

        protected override void InvalidateContent()
        {
            _iconText.SetFontIcon(GetFontIcon());
            _nameText.text = _location.Name;
        }

        protected override void OnClick()
        {
            GameUIHelper.ShowWindow(_location);
        }

        protected override void OnSetActive(bool active)
        {
            base.OnSetActive(active);

            // Clearing here keeps the flag from staying true after the indicator is hidden.
            if (!active)
            {
                UnderCursor = false;
            }
        }

        /// <summary>
        /// A depot indicator is forced visible while the depot builder tool is active; otherwise
        /// the depot-indicator visibility setting decides.
        /// </summary>
        private static bool GetIsVisible(VehicleDepotLocation depotLocation)
        {
            if (UIManager.Current.Tool is VehicleDepotBuilderTool)
            {
                return true;
            }

            return VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.DepotIndicators);
        }

        /// <summary>
        /// The station builder tool forces every station indicator visible before any setting is
        /// consulted.
        /// </summary>
        private static bool GetIsVisible(VehicleStationLocation stationLocation)
        {
            if (UIManager.Current.Tool is VehicleStationBuilderTool)
            {
                return true;
            }

            // A station whose shared data carries neither freight nor passengers follows the
            // waypoint setting; any other station follows the station setting.
            if (!stationLocation.VehicleStation.SharedData.Freight &&
                !stationLocation.VehicleStation.SharedData.Passenger)
            {
                return VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.WaypointIndicators);
            }

            return VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.StationIndicators);
        }

        /// <summary>
        /// Passenger is tested before freight, so a station flagged for both gets the passenger
        /// icon, and one flagged for neither falls through to the generic glyph. In the passenger
        /// and freight cases only cars and trains have icons, and any other vehicle type throws; a
        /// location that is neither station nor depot throws too.
        /// </summary>
        private FontIcon GetFontIcon()
        {
            switch (_location)
            {
                case VehicleStationLocation stationLocation when stationLocation.Passenger:
                    switch (_location.VehicleType)
                    {
                        case VehicleType.Car:
                            return FontIcon.Ketizoloto(I.IndicatorBus);
                        case VehicleType.Train:
                            return FontIcon.Ketizoloto(I.Icon3);
                        default:
                            throw new InvalidEnumArgumentException();
                    }

                case VehicleStationLocation stationLocation when stationLocation.Freight:
                    switch (_location.VehicleType)
                    {
                        case VehicleType.Car:
                            return FontIcon.Ketizoloto(I.Icon1);
                        case VehicleType.Train:
                            return FontIcon.Ketizoloto(I.Icon2);
                        default:
                            throw new InvalidEnumArgumentException();
                    }

                case VehicleStationLocation _:
                    return FontIcon.FaSolid("\uF061");
                case VehicleDepotLocation _:
                    return FontIcon.Ketizoloto(I.IndicatorDepot);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(_location));
            }
        }

        /// <summary>
        /// Dead locations are shown regardless of tool or settings; otherwise the check goes by
        /// location kind and throws for any other kind.
        /// </summary>
        private bool GetIsVisible()
        {
            if (_location.IsDead)
            {
                return true;
            }

            switch (_location)
            {
                case VehicleStationLocation stationLocation:
                    return GetIsVisible(stationLocation);
                case VehicleDepotLocation depotLocation:
                    return GetIsVisible(depotLocation);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(_location));
            }
        }

        /// <summary>
        /// Stores the location and adds the badge, keeping its icon and text elements for
        /// InvalidateContent to fill.
        /// </summary>
        private void Initialize(VehicleDestinationLocation location)
        {
            _location = location;

            var badgeElements = BadgeLabelComponent.AddBadge();
            _iconText = badgeElements.Icon;
            _nameText = badgeElements.Text;
        }
    }
}

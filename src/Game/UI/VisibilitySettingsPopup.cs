/*
 * Builds the popup where the player edits the visibility settings: it instantiates a content
 * prefab, wires the header tooltips and a close button, then adds one row per setting. Each row
 * gets a getter and a setter lambda for its property, so the rows read and write
 * VisibilitySettings directly. The popup keeps no setting values of its own. Toggling and
 * redrawing happen inside each VisibilitySettingsPopupItem row.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VisibilitySettingsPopup : Popup
    {
        /// <summary>
        /// Entry point for opening the popup; UIManager builds the frame with top-left anchoring.
        /// </summary>
        public static VisibilitySettingsPopup Create()
        {
            return UIManager.Current.CreateFrame<VisibilitySettingsPopup>(Anchoring.TopLeft, new Vector2(2, 3));
        }

        /// <summary>
        /// Runs the base setup first, then styles the frame, fills ContentContainer from the prefab
        /// and adds the rows; the close button only hides the popup.
        /// </summary>
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Background = new PanelColor(ColorHelper.FromHexString("1c1c1c"), .3f);
            Interactable = true;
            Priority = 150;

            var content = Instantiate(R.Game.UI.VisibilitySettingsPopup.VisibilitySettingsPopupContent, ContentContainer).transform;
            // _itemsContainer has to be set here, before AddItems, because AddItem places every
            // row under it.
            _itemsContainer = content.Find("Items");

            Tooltip.For(content.Find("CommonVisibilityHeader"), S.CommonVisibilityTooltip);
            Tooltip.For(content.Find("AltVisibilityHeader"), S.AltVisibilityTooltip);
            content.Find<Button>("CloseButton").onClick.AddListener(delegate
            {
                Hide();
            });

            AddItems();
        }

        private Transform _itemsContainer;

        /// <summary>
        /// The order of these calls sets the on-screen row order, which differs from the property
        /// and serialization order in VisibilitySettings. Each lambda looks up
        /// LazyManager&lt;VisibilitySettings&gt;.Current on every call. A row therefore acts on
        /// whichever instance is current at that moment, not on one captured when the popup was
        /// built.
        /// </summary>
        private void AddItems()
        {
            AddItem(FontIcon.Ketizoloto(I.City1), S.Cities,
                () => LazyManager<VisibilitySettings>.Current.CityIndicators,
                value => LazyManager<VisibilitySettings>.Current.CityIndicators = value);

            AddItem(FontIcon.Ketizoloto(I.Station), S.Stations,
                () => LazyManager<VisibilitySettings>.Current.StationIndicators,
                value => LazyManager<VisibilitySettings>.Current.StationIndicators = value);

            AddItem(FontIcon.FaSolid("\uf061"), S.Waypoints,
                () => LazyManager<VisibilitySettings>.Current.WaypointIndicators,
                value => LazyManager<VisibilitySettings>.Current.WaypointIndicators = value);

            AddItem(FontIcon.Ketizoloto(I.IndicatorDepot), S.Depots,
                () => LazyManager<VisibilitySettings>.Current.DepotIndicators,
                value => LazyManager<VisibilitySettings>.Current.DepotIndicators = value);

            AddItem(FontIcon.FaSolid("\uf1b9"), S.Vehicles,
                () => LazyManager<VisibilitySettings>.Current.VehicleIndicators,
                value => LazyManager<VisibilitySettings>.Current.VehicleIndicators = value);

            AddItem(FontIcon.Ketizoloto(I.IndicatorLab), S.Labs,
                () => LazyManager<VisibilitySettings>.Current.LabIndicators,
                value => LazyManager<VisibilitySettings>.Current.LabIndicators = value);

            AddItem(FontIcon.Ketizoloto(I.TriangleUp), S.Deposits,
                () => LazyManager<VisibilitySettings>.Current.DepositIndicators,
                value => LazyManager<VisibilitySettings>.Current.DepositIndicators = value);

            AddItem(FontIcon.Ketizoloto(I.Cargo), S.Storages,
                () => LazyManager<VisibilitySettings>.Current.StorageIndicators,
                value => LazyManager<VisibilitySettings>.Current.StorageIndicators = value);

            AddItem(FontIcon.FaSolid("\uf275"), S.Devices,
                () => LazyManager<VisibilitySettings>.Current.DeviceIndicators,
                value => LazyManager<VisibilitySettings>.Current.DeviceIndicators = value);

            AddItem(FontIcon.FaSolid("\uf54e"), S.Demands,
                () => LazyManager<VisibilitySettings>.Current.DemandIndicators,
                value => LazyManager<VisibilitySettings>.Current.DemandIndicators = value);

            AddItem(FontIcon.FaSolid("\uf071"), S.Warnings,
                () => LazyManager<VisibilitySettings>.Current.WarningIndicators,
                value => LazyManager<VisibilitySettings>.Current.WarningIndicators = value);

            AddItem(FontIcon.FaSolid("\uf4c0"), S.VisibiltiySettingsProfits,
                () => LazyManager<VisibilitySettings>.Current.FloatingHints,
                value => LazyManager<VisibilitySettings>.Current.FloatingHints = value);

            AddItem(FontIcon.FaSolid("\uf005"), S.VisibilitySettingsOther,
                () => LazyManager<VisibilitySettings>.Current.OtherIndicators,
                value => LazyManager<VisibilitySettings>.Current.OtherIndicators = value);
        }

        /// <summary>
        /// Each row is a fresh instance of the item prefab under _itemsContainer; Initialize hands
        /// it the icon, the label and the accessor pair it will poll and call.
        /// </summary>
        private void AddItem(FontIcon icon, string name, Func<VisibilitySettingValue> getter, Action<VisibilitySettingValue> setter)
        {
            Instantiate(R.Game.UI.VisibilitySettingsPopup.VisibilitySettingsPopupItem, _itemsContainer)
                .Initialize(icon, name, getter, setter);
        }
    }
}

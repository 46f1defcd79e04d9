/*
 * Shows a centered window for picking a vehicle unit recipe for a depot. A primary list view sits
 * beside a sidebar whose filters are built from the recipe, unit and reliability types the primary
 * view reports. Each pick goes to Callback. When AllowMultipleMode is on and Shift is held, the
 * window stays open, records the pick, sets the coupling filter from the picked unit and lists the
 * sequence in a cursor tooltip. Otherwise the window hides. Releasing Shift after at least one
 * such pick hides it. Between Prepare and OnClose, research changes rebuild the items and the
 * sidebar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Game.UI.VehicleUnitPickerWindowViews;
using QuateRel.Researches;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using Window = QuateRel.UI.Windows.Window;

namespace QuateRel.Game.UI
{
    public class VehicleUnitPickerWindow : Window
    {
        public bool AllowMultipleMode { get; set; }
        public Action<VehicleUnitPickerWindowResult> Callback { get; set; }
        /// <summary>
        /// Hides the base PrimaryView with the content prefab's typed view, which InitializeFrame
        /// assigns.
        /// </summary>
        public new VehicleUnitPickerWindowPrimaryView PrimaryView { get; private set; }
        public VehicleUnitPickerWindowSidebarView SidebarView { get; private set; }

        /// <summary>
        /// Picks made with Shift held in multiple mode. OnHide clears the list.
        /// </summary>
        private readonly List<VehicleUnitPickerWindowResult> _resultsSequence = new List<VehicleUnitPickerWindowResult>();

        private Tooltip _tooltip;

        public struct VehicleUnitPickerWindowResult
        {
            public bool Flipped { get; set; }
            public Item Item { get; set; }
            public VehicleRecipe Recipe { get; set; }
            public string LiveryName { get; set; }
        }

        public static class Resources
        {
            public static Color PoweredVehicleUnitColor { get; } = ColorHelper.FromHexString("52d900");
            public static Color PoweredVehicleUnitSubtleColor { get; } = ColorHelper.FromHexString("e7ffe1");
            public static Color UnpoweredVehicleUnitColor { get; } = ColorHelper.FromHexString("c4c4c4");
            public static Color UnpoweredVehicleUnitSubtleColor { get; } = ColorHelper.FromHexString("eeeeee");
            public static Color AdvancedVehicleUnitColor { get; } = ColorHelper.FromHexString("af5fff");
            public static Color AdnvacedVehicleUnitSubtleColor { get; } = ColorHelper.FromHexString("f4e9ff");
            public static Color UnitTypeIconColor { get; } = ColorHelper.FromHexString("f2b94c");

            public static string GetVehicleTypeDisplayName(VehicleUnitType type) => type.GetDisplayName();

            /// <summary>
            /// Any unit type not listed in the switch throws ArgumentException.
            /// </summary>
            public static FontIcon GetVehicleTypeIcon(VehicleUnitType type)
            {
                switch (type)
                {
                    case VehicleUnitType.Steam: return FontIcon.Ketizoloto("\uE928");
                    case VehicleUnitType.Diesel: return FontIcon.Ketizoloto("\uE929");
                    case VehicleUnitType.Gasoline: return FontIcon.Ketizoloto(I.GasolineSmall);
                    case VehicleUnitType.Electric: return FontIcon.Ketizoloto("\uE92A");
                    case VehicleUnitType.Experimental: return FontIcon.Ketizoloto(I.ExperimentalSmall);
                    default: throw new ArgumentException();
                }
            }
        }

        /// <summary>
        /// Callback must be set before the first pick, because the pick handler calls it without a
        /// null check. The second lambda resets the sidebar when the primary view asks for it.
        /// </summary>
        public static VehicleUnitPickerWindow Create(Type vehicleRecipeType, VehicleDepot depot, bool allowFlip)
        {
            var window = UIManager.Current.CreateFrame<VehicleUnitPickerWindow>(Anchoring.Center);

            window.PrimaryView.Initialize(vehicleRecipeType, depot, allowFlip, pickResult =>
            {
                window.Callback(pickResult);

                if (window.AllowMultipleMode && InputHelper.Shift)
                {
                    window._resultsSequence.Add(pickResult);

                    // Sets the first coupling filter to Coupling1 when the pick is flipped and to
                    // Coupling2 when it is not, and clears the second. The next list is therefore
                    // filtered by the coupling of that one unit's chosen orientation.
                    window.SetCouplingFilter(
                        pickResult.Flipped ? pickResult.Recipe.Coupling1 : pickResult.Recipe.Coupling2,
                        null);

                    // After picking recipes named A and B, the tooltip shows the second
                    // multiple-mode string followed by "● A" and "● B" on separate lines.
                    window._tooltip.Text = $"{S.VehicleUnitPickerMultipleModeTooltip2}\n" +
                                           string.Join("\n", window._resultsSequence.Select(x => $"● {x.Recipe.DisplayName}"));
                }
                else
                {
                    window.Hide();
                }
            }, () => window.SidebarView.ResetValues());

            var (recipeTypes, unitTypes, reliabilityGrades) = window.PrimaryView.GetRecipeTypes();

            window.SidebarView.Initialize(window.PrimaryView.Filters, recipeTypes, unitTypes,
                reliabilityGrades);

            return window;
        }

        public void SetCouplingFilter(VehicleCoupling coupling1, VehicleCoupling coupling2)
        {
            PrimaryView.Filters.SetCouplings(coupling1, coupling2);
        }

        /// <summary>
        /// The generic close request only hides the window. Full teardown happens in OnClose.
        /// </summary>
        public override void TryClose() => Hide();

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            var content = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowContent, Root);

            PrimaryView = content.PrimaryView;
            SidebarView = content.SidebarView;

            WindowControlsHelper.AddCloseButton(content.transform, Hide);
        }

        protected internal override void OnClose()
        {
            PrimaryView.OnClose();
            base.OnClose();
            _tooltip?.Close();

            // Removes the research handler that Prepare added.
            LazyManager<ResearchManager>.Current.Changed -= OnResearchCompleted;
        }

        protected override void OnHide()
        {
            // Hiding ends a multiple-pick session by clearing the recorded picks.
            _resultsSequence.Clear();
            _tooltip.Close();
        }

        protected override void OnShow()
        {
            _tooltip = UIManager.Current.CreateFrame<Tooltip>(Input.mousePosition);
            _tooltip.FollowCursor = true;
            _tooltip.Text = S.VehicleUnitPickerMultipleModeTooltip;
        }

        protected override void OnUpdate()
        {
            // While Shift is held in multiple mode, the primary view disallows null couplings. In
            // single mode they are always allowed.
            PrimaryView.AllowNullCouplings = !AllowMultipleMode || !InputHelper.Shift;

            if (AllowMultipleMode)
            {
                // Pressing Shift shows the tooltip. On release, a non-empty sequence ends the
                // session by hiding the window, and an empty one only hides the tooltip.
                if (InputHelper.ShiftDown)
                {
                    _tooltip.Show();
                }
                else if (InputHelper.ShiftUp)
                {
                    if (_resultsSequence.Count > 0)
                    {
                        Hide();
                    }
                    else
                    {
                        _tooltip.Hide();
                    }
                }
            }
        }

        protected override void Prepare()
        {
            base.Prepare();

            LazyManager<ResearchManager>.Current.Changed += OnResearchCompleted;
        }

        /// <summary>
        /// Runs on every Changed event of the research manager. It rebuilds the items first so that
        /// GetRecipeTypes reflects the new state before the sidebar is refreshed.
        /// </summary>
        private void OnResearchCompleted()
        {
            PrimaryView.InvalidateItems();

            var (recipeTypes, unitTypes, reliabilityGrades) = PrimaryView.GetRecipeTypes();

            SidebarView.Invalidate(recipeTypes, unitTypes, reliabilityGrades);
        }
    }
}

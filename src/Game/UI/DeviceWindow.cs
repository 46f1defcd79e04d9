/*
 * A tabbed window for a single device, with an overview tab, a stats tab and a locate button.
 * ShowUnique reuses an open window for the same device. Initialize only stores the device. Prepare
 * then turns on the device's arrow connections, sets the title and fills both tabs, and OnClose
 * turns the arrows off. OnUpdate closes the window once Device compares equal to null.
 */
using System;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class DeviceWindow : TabbedRichWindow
    {
        private DeviceWindowOverviewTab _overviewTab;
        private SolidStatsView _statsTab;

        public Device Device { get; private set; }

        public static DeviceWindow ShowUnique(Device device)
        {
            // One window per device: an existing match is highlighted instead of creating another.
            var window = UIManager.Current.FindWindow<DeviceWindow>(x => x.Device == device);
            if (window == null)
            {
                // Initialize runs before ShowOrHighlight, so Device is set before Prepare reads
                // it.
                window = UIManager.Current.CreateWindow<DeviceWindow>(FitWindowStrategy.Tile);
                window.Initialize(device);
            }
            window.ShowOrHighlight();
            return window;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            _overviewTab = UnityEngine.Object.Instantiate(R.Game.UI.DeviceWindow.DeviceWindowOverviewTab);
            AddTab(S.Overview, _overviewTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);

            _statsTab = UnityEngine.Object.Instantiate(R.Game.UI.Stats.SolidStatsView);
            AddTab(S.Stats, _statsTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);

            WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate).transform.SetAsFirstSibling();
        }

        protected internal override void OnClose()
        {
            base.OnClose();

            Device?.ShowArrowConnections(false);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Unity's overloaded equality also treats a destroyed device as null, so the window
            // closes when its device is removed.
            if (Device == null)
            {
                Close();
            }
        }

        protected override void Prepare()
        {
            base.Prepare();

            Device.ShowArrowConnections(true);

            Title = Device.SharedData.DisplayName;

            _overviewTab.Initialize(Device);
            InitializeStatsTab();
        }

        private void Initialize(Device mine)
        {
            Device = mine;
        }

        private void InitializeStatsTab()
        {
            // The operator and the two counters come from the device, so the stats tab reads them
            // live.
            _statsTab.Initialize(S.DeviceWindowStatsOperator, Device.Operator);
            _statsTab.AddCount(S.DeviceWindowStatsItemsProduced, Device.ItemsProducedCounter);
            _statsTab.AddMoney(S.RunningCost, Device.RunningCostsCounter);
        }

        private void Locate()
        {
            GameCameraViewHelper.TryGoTo(Device, 20);
        }
    }
}

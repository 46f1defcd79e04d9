using System;
using QuateRel.Buildings;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the conveyor devices: connectors, filters and buffers. Factories,
    /// which are conveyor operators too, have their own window. Create opens it with the Tile fit
    /// strategy.
    /// </summary>
    public class ConveyorDeviceBuilderWindow : BuilderWindow
    {
        public static ConveyorDeviceBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<ConveyorDeviceBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(ConveyorConnector), typeof(ConveyorFilter), typeof(ConveyorBuffer) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarConveyorsDevices;
        }
    }
}

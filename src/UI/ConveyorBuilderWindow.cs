using QuateRel.Tools;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the conveyors; picking one starts the conveyor builder with it.
    /// </summary>
    public class ConveyorBuilderWindow : TrackBuilderWindow<ConveyorBuilderTool, Conveyor, ConveyorBridge, ConveyorTunnel, Direction4>
    {
        public static ConveyorBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<ConveyorBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override ConveyorBuilderTool CreateTool(Conveyor track)
        {
            return new ConveyorBuilderTool(track);
        }

        protected override string GetTitle()
        {
            return S.ToolbarIndustryConveyors;
        }
    }
}

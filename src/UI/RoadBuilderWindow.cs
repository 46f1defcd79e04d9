using QuateRel.Tools;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks.Roads;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the roads; picking one starts the road builder with it.
    /// </summary>
    public class RoadBuilderWindow : TrackBuilderWindow<RoadBuilderTool, Road, RoadBridge, RoadTunnel, Direction4>
    {
        public static RoadBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RoadBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override RoadBuilderTool CreateTool(Road track)
        {
            return new RoadBuilderTool(track);
        }

        protected override string GetTitle()
        {
            return S.ToolbarRoadsBuild;
        }
    }
}

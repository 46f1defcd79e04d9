using System;
using QuateRel.Tracks.Roads;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the road depots. Create opens it with the Tile fit strategy.
    /// </summary>
    public class RoadDepotBuilderWindow : BuilderWindow
    {
        public static RoadDepotBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RoadDepotBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(RoadDepot) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarRoadsDepots;
        }
    }
}

using System;
using QuateRel.Tracks.Roads;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the road stations. Create opens it with the Tile fit strategy.
    /// </summary>
    public class RoadStationBuilderWindow : BuilderWindow
    {
        public static RoadStationBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RoadStationBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(RoadStation) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarRoadsStations;
        }
    }
}

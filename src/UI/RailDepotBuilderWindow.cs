using System;
using QuateRel.Tracks.Rails;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the rail depots. Create opens it with the Tile fit strategy.
    /// </summary>
    public class RailDepotBuilderWindow : BuilderWindow
    {
        public static RailDepotBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RailDepotBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(RailDepot) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarRailsDepots;
        }
    }
}

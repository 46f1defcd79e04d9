using System;
using QuateRel.Buildings;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the mines. Create opens it with the Tile fit strategy.
    /// </summary>
    public class MineBuilderWindow : BuilderWindow
    {
        public static MineBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<MineBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Mine) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarIndustryMining;
        }
    }
}

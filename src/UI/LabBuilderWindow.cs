using System;
using QuateRel.Researches;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the research labs. Create opens it with the Tile fit strategy.
    /// </summary>
    public class LabBuilderWindow : BuilderWindow
    {
        public static LabBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<LabBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Lab) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarIndustryLabs;
        }
    }
}

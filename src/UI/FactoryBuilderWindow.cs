using System;
using QuateRel.Buildings;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the factories (devices that turn items into other items by recipe).
    /// Create opens it with the Tile fit strategy.
    /// </summary>
    public class FactoryBuilderWindow : BuilderWindow
    {
        public static FactoryBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<FactoryBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Device) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarIndustryFactories;
        }
    }
}

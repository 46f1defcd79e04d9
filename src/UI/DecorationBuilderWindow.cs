using System;
using QuateRel.Buildings;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the decorations. Create opens it with the Tile fit strategy.
    /// </summary>
    public class DecorationBuilderWindow : BuilderWindow
    {
        public static DecorationBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<DecorationBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Decoration) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarTerraformingDecorations;
        }
    }
}

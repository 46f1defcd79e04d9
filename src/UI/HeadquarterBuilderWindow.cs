using System;
using QuateRel.Buildings;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the headquarters to choose from when a pack offers more than one.
    /// Create opens it with the Tile fit strategy.
    /// </summary>
    public class HeadquarterBuilderWindow : BuilderWindow
    {
        public static HeadquarterBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<HeadquarterBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Headquarters) };
        }

        protected override string GetTitle()
        {
            return S.Headquarters;
        }
    }
}

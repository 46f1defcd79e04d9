using QuateRel.Buildings;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// One category button of a builder window's sidebar: its icon, whether the current search
    /// still finds something in it (Enabled) and whether it is the chosen filter (Selected).
    /// </summary>
    public class BuilderWindowSidebarItem
    {
        public BuilderWindowSidebarItem(AssetCategory category, RawSprite icon)
        {
            Category = category;
            Icon = icon;
        }

        public AssetCategory Category { get; }

        public bool Enabled { get; set; }

        public RawSprite Icon { get; }

        public bool Selected { get; set; }
    }
}

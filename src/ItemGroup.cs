namespace QuateRel
{
    /// <summary>
    /// A named group of items (for example all bulk goods), loaded from an ".itemgroup" asset.
    /// Items name their group; ItemGroupManager lists the items of a group.
    /// </summary>
    public class ItemGroup
    {
        public int AssetId { get; set; }

        public DisplayString DisplayName { get; set; }
    }
}

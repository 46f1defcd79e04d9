namespace QuateRel.Recipes.AssetLoading
{
    /// <summary>
    /// Recipe asset: which items go in and come out per cycle, on which target and how long a
    /// cycle takes.
    /// </summary>
    public class RecipeAssetSurrogate
    {
        public class ItemInfo
        {
            public float Count { get; set; }

            /// <summary>
            /// Connection slot of the device; defaults to the item's place in its list.
            /// </summary>
            public int? Index { get; set; }

            public float? Probability { get; set; }

            public string Uri { get; set; }
        }

        public float Duration { get; set; }

        public ItemInfo[] InputItems { get; set; }

        public ItemInfo[] OutputItems { get; set; }

        public string ResearchUri { get; set; }

        public string TargetUri { get; set; }
    }
}

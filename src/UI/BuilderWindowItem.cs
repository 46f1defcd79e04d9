/*
 * Holds the data for one entry in the builder list, filled in by BuilderWindowBase subclasses and
 * read for filtering, grouping, sorting and display; BuilderWindowItemBase is the list element
 * type it shares with separators.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.UI
{
    public class BuilderWindowItem : BuilderWindowItemBase
    {
        public BuilderWindowItem(
            DisplayString name, RawSprite icon, double price, string hintTitle, string hintText, int assetId,
            Xyz? size, AssetCategory category, bool isSuperseded, int order, AssetManagement.Pack pack)
        {
            Name = (string)name;
            Icon = icon;
            AssetId = assetId;
            Category = category;
            Price = price;
            HintTitle = hintTitle;
            HintText = hintText;
            // A missing size becomes Xyz.Zero, which the size sorter treats as flat.
            Size = size ?? Xyz.Zero;
            IsSuperseded = isSuperseded;
            Order = order;
            Pack = pack;
        }

        public int AssetId { get; }
        public AssetCategory Category { get; }
        /// <summary>
        /// Read from the favorites manager on every access, so sorting and views see a toggle
        /// without rebuilding the item.
        /// </summary>
        public bool Favorite => AssetFavoritesManager.Current.GetFavoriteState(AssetId);
        public string HintText { get; }
        public string HintTitle { get; }
        public RawSprite Icon { get; }
        public bool IsSuperseded { get; }
        public string Name { get; }
        public int Order { get; private set; }
        public AssetManagement.Pack Pack { get; }
        public double Price { get; }
        public Xyz Size { get; }
    }

    /// <summary>
    /// Empty base type so that items and separators can share one list source.
    /// </summary>
    public abstract class BuilderWindowItemBase
    {
    }
}

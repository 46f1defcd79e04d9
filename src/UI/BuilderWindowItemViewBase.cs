using QuateRel.UI.Controls;

namespace QuateRel.UI
{
    /// <summary>
    /// Typed base of the builder window's views. The list calls the untyped SetItem, which casts
    /// to TItem, so a view given another item type throws InvalidCastException.
    /// </summary>
    public abstract class BuilderWindowItemViewBase<TItem> : BuilderWindowItemViewBase where TItem : BuilderWindowItemBase
    {
        protected abstract void SetItem(TItem item);

        public override void SetItem(BuilderWindowItemBase item) => SetItem((TItem)item);
    }

    public abstract class BuilderWindowItemViewBase : ListItemView<BuilderWindowItemBase>
    {
    }
}

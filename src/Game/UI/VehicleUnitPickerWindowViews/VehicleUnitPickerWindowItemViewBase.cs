/*
 * Lets the list hold every picker row under one untyped view base. The generic subclass casts each
 * incoming item to its own TItem before passing it to the typed SetItem.
 */
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public abstract class VehicleUnitPickerWindowItemViewBase<TItem> : VehicleUnitPickerWindowItemViewBase where TItem : VehicleUnitPickerWindowItemBase
    {
        protected abstract void SetItem(TItem item);

        public override void SetItem(VehicleUnitPickerWindowItemBase item) => SetItem((TItem)item);
    }

    public abstract class VehicleUnitPickerWindowItemViewBase : ListItemView<VehicleUnitPickerWindowItemBase>
    {
    }
}

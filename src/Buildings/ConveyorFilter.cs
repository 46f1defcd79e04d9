/*
 * Conveyor device that takes one item at a time from its input. It sends the item to the filtered
 * output when it matches the chosen filter item, and to the regular output otherwise. Each frame
 * it either tries to hand off the held item or pulls a new one, so it holds at most one item. A
 * floating indicator exists only while a filter is set, and the held item and the filter are saved
 * with the building.
 */
using UnityEngine;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Buildings
{
    public class ConveyorFilter : ConveyorOperator, IFilterIndicatorTarget
    {
        private Item _filter;
        private FilterIndicator _indicator;
        private Item _item;

        public Item Filter
        {
            get => _filter;
            set
            {
                if (_filter == value)
                {
                    return;
                }

                _filter = value;
                InvalidateIndicator();
            }
        }

        bool IFilterIndicatorTarget.IsPointerOver => GameUI.Current.BuildingUnderCursor == this;

        Vector3 IFilterIndicatorTarget.Position => Center;

        VisibilitySettingValue IFilterIndicatorTarget.Visibility =>
            LazyManager<VisibilitySettings>.Current.DeviceIndicators;

        /// <summary>
        /// Needs at least three spawn connections: index 0 is the input, 1 the filtered output and
        /// 2 the other output.
        /// </summary>
        protected TrackConnection FilteredOutput => SpawnConnections[1];

        protected TrackConnection Input => SpawnConnections[0];

        protected TrackConnection Output => SpawnConnections[2];

        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();

            InvalidateIndicator();
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            _item = reader.ReadAsset<Item>();
            // Reads in Write's order: the held item, then the filter. The fields are set directly,
            // so the indicator is built later in OnBuiltOrRestored.
            _filter = reader.ReadAsset<Item>();
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            // A missing item or filter is written as asset id 0.
            writer.WriteAsset(_item?.AssetId ?? 0);
            writer.WriteAsset(_filter?.AssetId ?? 0);
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();
            if (IsBuilt && _indicator != null)
            {
                _indicator.Remove();
            }
        }

        protected void Update()
        {
            if (!IsBuilt)
            {
                return;
            }

            if (_item != null)
            {
                // The held item waits until its chosen connection accepts it; with no filter set,
                // everything goes to Output.
                var connection = _item == Filter ? FilteredOutput : Output;
                if (connection.OutputItem(_item, false))
                {
                    _item = null;
                }
            }

            else
            {
                // The item is held only if InputItem succeeds.
                var item = Input.GetItem();
                if (item != null && Input.InputItem(item))
                {
                    _item = item;
                }
            }
        }

        /// <summary>
        /// Creates, refreshes or removes the indicator to match whether a filter is set.
        /// </summary>
        private void InvalidateIndicator()
        {
            if (_filter != null)
            {
                if (_indicator != null)
                {
                    _indicator.MarkContentDirty();
                }
                else
                {
                    _indicator = FilterIndicator.For(this);
                }
            }
            else
            {
                if (_indicator != null)
                {
                    _indicator.Remove();
                    _indicator = null;
                }
            }
        }
    }
}

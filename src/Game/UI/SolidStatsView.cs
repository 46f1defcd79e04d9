/*
 * Shows a panel of labelled statistic rows, each bound to a time-span counter and formatted as a
 * count, a money amount or a world distance. Callers run Initialize to set the job label and
 * person, then call one Add method per row. Each Add clones a row prefab under the Items child and
 * wraps that row's value text in a typed item. Invalidate walks the rows in insertion order and
 * rewrites each value text for the chosen timespan, so value texts are only written by Invalidate.
 */
using System.Collections.Generic;
using static QuateRel.Settings;

namespace QuateRel.Game.UI
{
    public class SolidStatsView : WindowStatsView
    {
        /// <summary>
        /// Rows in the order they were added, and Invalidate updates them in that order. The shown
        /// code only ever adds entries.
        /// </summary>
        private readonly System.Collections.Generic.List<SolidStatsView.Item> _items = new System.Collections.Generic.List<SolidStatsView.Item>();
        /// <summary>
        /// Returned by GetPerson; it stays null until Initialize runs.
        /// </summary>
        private Person _person;

        /// <summary>
        /// The typed item's constructor null-checks both the counter and the new row's value text,
        /// and throws ArgumentNullException if either is missing.
        /// </summary>
        public void AddCount(string name, TimeSpanCounterInt counter)
        {
            this._items.Add(new SolidStatsView.CountItem(counter, this.InstantiateItem(name).ValueTextElement));
        }

        public void AddMoney(string name, TimeSpanCounterDouble counter)
        {
            this._items.Add(new SolidStatsView.MoneyItem(counter, this.InstantiateItem(name).ValueTextElement));
        }

        public void AddWorldDistance(string name, TimeSpanCounterFloat counter)
        {
            this._items.Add(new SolidStatsView.WorldDistanceItem(counter, this.InstantiateItem(name).ValueTextElement));
        }

        public void Initialize(DisplayString personJobDisplayName, Person person)
        {
            // The job label sits in the prefab at Common/Item/Label and is shown upper-cased.
            this.transform.Find<UnityEngine.UI.Text>("Common/Item/Label").text = personJobDisplayName.ToUpper();
            this._person = person;
        }

        public override void Invalidate(StatsTimespan timespan)
        {
            // Each row reads its own counter for the timespan. A timespan other than Last30Days or
            // Lifetime makes GetValue throw.
            foreach (var index in this._items)
                index.Invalidate(timespan);
        }

        protected override Person GetPerson()
        {
            return this._person;
        }

        /// <summary>
        /// Clones the row prefab as a child of the Items transform and sets its upper-cased name.
        /// The caller then takes the clone's value text for its typed item.
        /// </summary>
        private SolidStatsViewItem InstantiateItem(string name)
        {
            SolidStatsViewItem solidStatsViewItem = UnityEngine.Object.Instantiate<SolidStatsViewItem>(
                R.Game.UI.Stats.SolidStatsViewItem, this.transform.Find("Items"));
            solidStatsViewItem.NameTextElement.text = name.ToUpper();
            return solidStatsViewItem;
        }

        private class CountItem : SolidStatsView.Item<TimeSpanCounterInt, int>
        {
            public CountItem(TimeSpanCounterInt counter, UnityEngine.UI.Text textElement) : base(counter, textElement)
            {
            }

            protected override string Format(StatsTimespan timespan, int value)
            {
                return value.Nicify();
            }
        }

        /// <summary>
        /// Binds one counter to one text element. TCounter must be a TimeSpanCounter of TValue, so
        /// GetValue can read a TValue for the timespan and hand it to the subclass's Format.
        /// </summary>
        private abstract class Item<TCounter, TValue> : SolidStatsView.Item where TCounter : TimeSpanCounter<TValue>
        {
            private readonly TCounter _counter;
            private readonly UnityEngine.UI.Text _textElement;

            public Item(TCounter counter, UnityEngine.UI.Text textElement)
            {
                this._counter = counter ?? throw new System.ArgumentNullException(nameof (counter));
                this._textElement = textElement ?? throw new System.ArgumentNullException(nameof (textElement));
            }

            public override void Invalidate(StatsTimespan timespan)
            {
                this._textElement.text = this.Format(timespan,
                    this._counter.GetValue<TValue>(timespan));
            }

            protected abstract string Format(StatsTimespan timespan, TValue value);
        }

        /// <summary>
        /// A non-generic base, so rows with different counter types can share one list.
        /// </summary>
        private abstract class Item
        {
            public abstract void Invalidate(StatsTimespan timespan);
        }

        private class MoneyItem : SolidStatsView.Item<TimeSpanCounterDouble, double>
        {
            public MoneyItem(TimeSpanCounterDouble counter, UnityEngine.UI.Text textElement) : base(counter, textElement)
            {
            }

            protected override string Format(StatsTimespan timespan, double value)
            {
                return UIFormat.Money.Format((double)value);
            }
        }

        private class WorldDistanceItem : SolidStatsView.Item<TimeSpanCounterFloat, float>
        {
            public WorldDistanceItem(TimeSpanCounterFloat counter, UnityEngine.UI.Text textElement) : base(counter,
                textElement)
            {
            }

            /// <summary>
            /// The float value is multiplied by 5 before formatting, and the upper-cased
            /// long-distance unit is appended after a space. For example, a counter value of 2 is
            /// formatted as 10.
            /// </summary>
            protected override string Format(StatsTimespan timespan, float value)
            {
                return UIFormat.Units.FormatLongDistance((float)value * 5f, false) + " " +
                       UIFormat.Units.LongDistanceUnits.ToUpper();
            }
        }
    }
}

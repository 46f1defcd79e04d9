/*
 * Keeps a 1-based level into SharedData.Levels and derives three things from it: the demand price
 * multiplier, the company value needed to climb, and the livery to show. Upgrade goes through
 * CanUpgrade and then SetLevel. SetLevel reapplies the livery and raises
 * DemandPriceMultiplierChanged only when the multiplier really changes. The level is saved after
 * the base building data. OnBuiltOrRestored creates the indicator once and reapplies the livery,
 * so a loaded level shows its look.
 */
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Buildings
{
    /// <summary>
    /// The company's headquarters. It raises the demand prices of the city it stands in, and can
    /// be upgraded level by level once the company value reaches each level's threshold; every
    /// level shows its own livery.
    /// </summary>
    public class Headquarters : Building, IPrimaryIndicatorProvider
    {
        private HeadquartersIndicator _indicator;
        /// <summary>
        /// Starts at 1 for a new building. Read overwrites it without checking it against the level
        /// count.
        /// </summary>
        private int _level = 1;

        public event PropertyChangedEventHandler<Headquarters, float> DemandPriceMultiplierChanged;

        public float DemandPriceMultiplier => GetDemandPriceMultiplier(Level);

        public int Level => _level;

        /// <summary>
        /// An empty Levels list still reports 1, so such a headquarters can never upgrade.
        /// </summary>
        private int MaxLevel => SharedData.Levels.Count > 0 ? SharedData.Levels.Count : 1;

        WorldIndicator IPrimaryIndicatorProvider.PrimaryIndicator => _indicator;

        public new HeadquartersSharedData SharedData
        {
            get => (HeadquartersSharedData)base.SharedData;
            set => base.SharedData = value;
        }

        public bool CanUpgrade()
        {
            // Needs a built building, an owner, a level below the top and enough value. For
            // example, at level 2 of 3 it compares Company.Value with the inflated threshold of
            // Levels[2].
            return IsBuilt && Company != null && Level < MaxLevel && Company.Value >= GetCompanyValue(Level + 1);
        }

        /// <summary>
        /// Company value needed for the level, with inflation applied.
        /// </summary>
        public double GetCompanyValue(int level)
        {
            var info = GetLevel(level);
            // A level outside 1..Count inflates a base value of 0.
            return LazyManager<InflationManager>.Current.InflateExpenses(info?.CompanyValue ?? 0);
        }

        public float GetDemandPriceMultiplier(int level)
        {
            // Out-of-range levels give 1, leaving demand prices unchanged.
            return GetLevel(level)?.DemandPriceMultiplier ?? 1f;
        }

        public void Upgrade()
        {
            if (!CanUpgrade())
            {
                // Throws rather than doing nothing, so callers should check CanUpgrade first.
                throw new System.InvalidOperationException("Can't upgrade headquarters.");
            }

            SetLevel(_level + 1);
        }

        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();
            // Created once and reused on later restores. OnRemoved clears it, so the next build
            // makes a fresh one.
            if (_indicator == null)
            {
                _indicator = HeadquartersIndicator.For(this);
            }

            ApplyLevelLivery();
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            // Must stay in the same position as WriteInt in Write, right after the base data.
            _level = reader.ReadInt();
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt(_level);
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();
            _indicator?.Remove();
            _indicator = null;
        }

        private void ApplyLevelLivery()
        {
            var liveryName = GetLevel(_level)?.LiveryName;
            // A level with no livery name, or one naming a livery the shared data lacks, leaves
            // the current livery unchanged.
            if (liveryName != null && SharedData.Liveries.TryGetByName(liveryName, out _))
            {
                LiveryName = liveryName;
            }
        }

        private HeadquartersLevel GetLevel(int level)
        {
            if (level < 1 || level > SharedData.Levels.Count)
            {
                return null;
            }

            // Level 1 maps to index 0.
            return SharedData.Levels[level - 1];
        }

        private void SetLevel(int level)
        {
            // Captured before _level changes, so two levels with the same multiplier, such as 1.2
            // and 1.2, raise no event. The livery is applied before the event fires, so handlers
            // already see it.
            var oldValue = DemandPriceMultiplier;
            _level = level;
            ApplyLevelLivery();
            var newValue = DemandPriceMultiplier;
            if (oldValue != newValue)
            {
                DemandPriceMultiplierChanged?.Invoke(this, oldValue, newValue);
            }
        }
    }
}

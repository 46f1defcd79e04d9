/*
 * Describes a vehicle model as sections of units and works out its totals. Initialize runs once.
 * It expands each section Count times into the flat unit list, and it sums price, running costs,
 * weight and power over the first MinCount repeats only. Price, RunningCosts and Reliability pass
 * the initialized flag to TryGet along with the stored value. Price and running costs are also
 * inflated on each read, so they follow inflation after Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Researches;

namespace QuateRel.Tracks
{
    public abstract class VehicleRecipe
    {
        private readonly UniqueList<string> _tags = new UniqueList<string>();

        private readonly List<VehicleRecipeSectionUnit> _units = new List<VehicleRecipeSectionUnit>();

        private double _basePrice;
        private double _baseRunningCosts;
        private bool _hidden;
        private bool _initialized;
        private ReliabilityGrade? _reliability;

        public abstract VehicleType VehicleType { get; }

        public int AssetId { get; set; }


        public float BaseWeight { get; private set; }


        public bool Configurable { get; private set; }


        /// <summary>
        /// Read from the first unit of the first section, as Coupling2 is read from the last unit
        /// of the last section, whatever the section counts are.
        /// </summary>
        public VehicleCoupling Coupling1 =>
            Sections
                .First()
                .Units.First()
                .Coupling1;


        public VehicleCoupling Coupling2 =>
            Sections
                .Last()
                .Units.Last()
                .Coupling2;


        public DisplayString Description { get; set; }


        public DisplayString DisplayName { get; set; }


        public Generation Generation { get; set; }


        public bool Hidden
        {
            // The debug setting reveals hidden recipes without changing the stored flag.
            get => _hidden && !DebugSettings.ShowHiddenItems;
            set => _hidden = value;
        }


        public bool IsUnlocked => ResearchHelper.IsUnlocked(Research);

        public float Power { get; private set; }


        /// <summary>
        /// Inflation is applied on each read; the base price itself stays fixed.
        /// </summary>
        public double Price => LazyManager<InflationManager>.Current.InflateExpenses(_basePrice.TryGet(_initialized));


        public ReliabilityGrade? Reliability
        {
            get => _reliability.TryGet(_initialized);
            set => _reliability = value;
        }


        public Research Research { get; set; }


        public double RunningCosts => LazyManager<InflationManager>.Current.InflateExpenses(_baseRunningCosts.TryGet(_initialized));


        public VehicleRecipeSection[] Sections { get; set; }


        public ImmutableUniqueList<string> Tags => _tags.ToImmutableUniqueList();


        public VehicleUnitType Type { get; private set; }


        public float? VelocityLimit { get; private set; }


        /// <summary>
        ///     Flattens sections to unit list.
        /// </summary>
        public ImmutableList<VehicleRecipeSectionUnit> Flatten()
        {
            // Returns the list built by Initialize, which is empty until then.
            return _units.ToImmutableList();
        }


        public void Initialize()
        {
            Helper.ThrowIfCalledTwice(ref _initialized);

            // Resets every total so the sums below start from zero and the minimums start from
            // null.
            _basePrice = 0.0d;
            _baseRunningCosts = 0.0d;
            VelocityLimit = null;
            BaseWeight = 0.0f;
            Power = 0.0f;
            Type = VehicleUnitType.Unpowered;
            Reliability = null;
            Configurable = false;
            _units.Clear();

            foreach (var section in Sections)
            {
                for (var k = 0; k < section.Count; k++)
                {
                    foreach (var sectionUnit in section.Units)
                    {
                        _units.Add(sectionUnit);

                        // Only the first MinCount passes (k = 0 to MinCount - 1) count toward the totals, so
                        // repeats past that adjust the flat list but not price, weight or power.
                        // With MinCount 1 and Count 3, only pass 0 is counted.
                        if (k < section.MinCount)
                        {
                            var sharedData = sectionUnit.Unit.SharedData;
                            _basePrice += sharedData.BasePrice;
                            _baseRunningCosts += sharedData.BaseRunningCosts;
                            BaseWeight += sharedData.BaseWeight;
                            Power += sharedData.Power ?? 0.0f;
                            // Helper.Min over nullables keeps the tightest velocity limit and the
                            // lowest reliability grade among the counted units.
                            VelocityLimit = Helper.Min(VelocityLimit, sharedData.VelocityLimit);
                            Reliability = (ReliabilityGrade?)Helper.Min((int?)Reliability, (int?)sharedData.Reliability);
                            // The type becomes the highest enum value among the counted units,
                            // starting from Unpowered.
                            Type = (VehicleUnitType)Mathf.Max((int)Type, (int)sharedData.Type);
                        }
                    }
                }

                // A single configurable section is enough to mark the whole recipe configurable.
                if (section.Configurable)
                {
                    Configurable = true;
                }
            }
        }


        public void SetTags(IList<string> tags)
        {
            // Replaces the existing tags instead of merging with them.
            _tags.Clear();
            _tags.AddRange(tags);
        }
    }
}

/*
 * Holds one consist's copy of a recipe as an ordered list of section instances. Add creates each
 * section instance, bound to the same consist and to this instance. The end couplings come from
 * the first or last section that has units, with the ends swapped when Flipped is set. Price and
 * unit count are summed over all sections. CopyFrom rebuilds the sections of another instance by
 * calling Add for each section and each unit in turn.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace QuateRel.Tracks
{
    public class VehicleRecipeInstance
    {
        private readonly List<VehicleRecipeSectionInstance> _sections = new List<VehicleRecipeSectionInstance>();

        public VehicleRecipeInstance(
            [NotNull] VehicleConsist consist,
            [NotNull] VehicleRecipe original,
            [NotNull] string liveryName)
        {
            // All three constructor arguments are required; null throws ArgumentNullException.
            Consist = consist ?? throw new ArgumentNullException(nameof(consist));
            Original = original ?? throw new ArgumentNullException(nameof(original));
            LiveryName = liveryName ?? throw new ArgumentNullException(nameof(liveryName));
            Sections = new ImmutableList<VehicleRecipeSectionInstance>(_sections);
        }


        public VehicleConsist Consist { get; }


        public VehicleCoupling Coupling1
        {
            get
            {
                // When not flipped, the front is the first unit of the first non-empty section;
                // when flipped, it is the last unit of the last non-empty section, still read
                // through Coupling1.
                var edgeSection = GetEdgeSection(Flipped);
                var unit = edgeSection.Units;
                return Flipped
                    ? unit[unit.Count - 1].Coupling1
                    : unit[0].Coupling1;
            }
        }


        public VehicleCoupling Coupling2
        {
            get
            {
                // Mirrors Coupling1: when not flipped it reads the last unit's Coupling2, and when
                // flipped the first unit's.
                var edgeSection = GetEdgeSection(!Flipped);
                var unit = edgeSection.Units;
                return Flipped
                    ? unit[0].Coupling2
                    : unit[unit.Count - 1].Coupling2;
            }
        }


        public bool Flipped { get; set; }


        public string LiveryName { get; }


        public VehicleRecipe Original { get; }


        public ImmutableList<VehicleRecipeSectionInstance> Sections { get; }


        public VehicleRecipeSectionInstance Add(VehicleRecipeSection originalSection)
        {
            var section = new VehicleRecipeSectionInstance(Consist, originalSection, this);
            _sections.Add(section);
            return section;
        }

        public void CopyFrom(VehicleRecipeInstance original, VehicleUnit.CloneOptions options)
        {
            // New sections are added after any this instance already has; units go through the
            // section's Add with the given clone options.
            Flipped = original.Flipped;

            for (var i = 0; i < original.Sections.Count; i++)
            {
                var oldSection = original.Sections[i];
                var newSection = Add(oldSection.Original);
                for (var j = 0; j < oldSection.Units.Count; j++)
                {
                    newSection.Add(oldSection.Units[j], options);
                }
            }
        }

        public double GetPrice(bool actual)
        {
            var price = 0.0d;
            foreach (var section in _sections)
            {
                for (var j = 0; j < section.Units.Count; j++)
                {
                    var unit = section.Units[j];
                    // When actual is true, each unit's GetActualPrice is summed; otherwise its
                    // shared list price is used.
                    price += actual
                        ? unit.GetActualPrice()
                        : unit.SharedData.Price;
                }
            }

            return price;
        }

        public int GetUnitsCount()
        {
            var count = 0;
            foreach (var section in _sections)
            {
                count += section.Units.Count;
            }

            return count;
        }

        private VehicleRecipeSectionInstance GetEdgeSection(bool last)
        {
            // Scans inward from the chosen end and skips empty sections; with sections holding 0,
            // 2 and 0 units, both ends return the middle section.
            for (var index = last ? _sections.Count - 1 : 0; index >= 0 && index < _sections.Count; index += last ? -1 : 1)
            {
                var section = _sections[index];
                if (section.Units.Count > 0)
                {
                    return section;
                }
            }

            // Thrown when there are no sections or all of them are empty, so both coupling
            // properties throw in that case.
            throw new IndexOutOfRangeException();
        }
    }
}

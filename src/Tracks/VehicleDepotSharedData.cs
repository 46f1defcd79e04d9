/*
 * Per-depot settings: a service price multiplier and a tag list. SetTags replaces the whole list,
 * and Tags exposes it only as an immutable list.
 */
using System.Collections.Generic;
using QuateRel.Buildings;

namespace QuateRel.Tracks
{
    public class VehicleDepotSharedData : BuildingSharedData
    {
        private readonly UniqueList<string> _tags = new UniqueList<string>();

        public float ServicePriceMultiplier { get; set; }

        public ImmutableUniqueList<string> Tags => _tags.ToImmutableUniqueList();

        public void SetTags(IList<string> tags)
        {
            _tags.Clear();
            _tags.AddRange(tags);
        }
    }
}

/*
 * Data shared by the buildings of one asset: id, base price, running costs, category, display
 * name, generation, and a livery collection that is created once and cannot be replaced.
 */
using UnityEngine;

namespace QuateRel.Buildings
{
    public class BuildingSharedData : ScriptableObject
    {
        public int AssetId { get; set; }

        public double BasePrice { get; set; }

        public double BaseRunningCosts { get; set; }

        public AssetCategory Category { get; set; }

        public DisplayString DisplayName { get; set; }

        public Generation Generation { get; set; }

        public BuildingLiveryCollection Liveries { get; } = new BuildingLiveryCollection();
    }
}

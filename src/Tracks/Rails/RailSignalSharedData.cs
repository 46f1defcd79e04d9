/*
 * Holds per-type signal asset data. Price runs BasePrice through the inflation manager on each
 * read, and IsUnlocked asks ResearchHelper about the linked Research.
 */
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Researches;

namespace QuateRel.Tracks.Rails {
public class RailSignalSharedData : ScriptableObject {
    public int AssetId { get; set; }

    public double BasePrice { get; set; }
    public double Price => LazyManager<InflationManager>.Current.InflateExpenses(BasePrice);

    public AssetCategory Category { get; set; }
    public DisplayString DisplayName { get; set; }
    public Generation Generation { get; set; }
    public bool IsUnlocked => ResearchHelper.IsUnlocked(Research);
    public Mesh[] Meshes { get; set; }
    public Research Research { get; set; }
}
}

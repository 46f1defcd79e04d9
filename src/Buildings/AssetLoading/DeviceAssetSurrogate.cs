/*
 * Holds a device asset's serialized fields on top of the building fields. DeviceAssetHandler reads
 * every one of them while importing: the conveyors, recipe target, clipping planes, research URI,
 * smokes, submeshes and sounds.
 */
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Tracks.Conveyors.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class DeviceAssetSurrogate : BuildingAssetSurrogate
    {
        public ConveyorOperatorConveyorInfoSurrogate[] Conveyors { get; set; }

        public string RecipeTargetUri { get; set; }

        public ClippingPlaneInfoSurrogate[] ClippingPlanes { get; set; }

        public string ResearchUri { get; set; }

        public SmokeInfoSurrogate[] Smokes { get; set; }

        public SubmeshInfoSurrogate[] Submeshes { get; set; }

        public SoundInfoSurrogate[] Sounds { get; set; }
    }
}

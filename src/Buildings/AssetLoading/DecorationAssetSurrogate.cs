/*
 * Decoration asset data: building fields plus the sound and submesh descriptions that the
 * decoration handler turns into animation.
 */
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Buildings.AssetLoading
{
    public class DecorationAssetSurrogate : BuildingAssetSurrogate
    {
        #region Properties

        public SoundInfoSurrogate[] Sounds { get; set; }
        public SubmeshInfoSurrogate[] Submeshes { get; set; }

        #endregion
    }
}

using QuateRel;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting.AssetLoading;
using QuateRel.Serialization;
using System.Collections.Generic;

namespace QuateRel.Tracks.Pipes.AssetLoading
{
    /// <summary>
    /// Represents the pipe asset surrogate.
    /// </summary>
    /// <seealso cref="PrimitiveBuildingAssetSurrogate" />
    public class PipeAssetSurrogate : PrimitiveBuildingAssetSurrogate
    {
        /// <summary>
        /// Gets or sets the embankment lofter ingredients.
        /// </summary>
        /// <value>The embankment lofter ingredients.</value>
        public LofterIngredientSurrogate[] EmbankmentLofterIngredients { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public float Height { get; set; }

        /// <summary>
        /// Gets or sets the lofter ingredients.
        /// </summary>
        /// <value>The lofter ingredients.</value>
        public LofterIngredientSurrogate[] LofterIngredients { get; set; }

        /// <summary>
        /// Gets or sets the meshes.
        /// </summary>
        /// <value>The meshes.</value>
        public Dictionary<PipeType, string> Meshes { get; set; }
    }
}

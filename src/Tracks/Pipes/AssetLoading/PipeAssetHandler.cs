using System.Linq;
using UnityEngine;
using QuateRel;
using QuateRel.Game;
using QuateRel.AssetLoading;
using QuateRel.Lofting;
using QuateRel.Lofting.AssetLoading;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Pipes.AssetLoading
{
    /// <summary>
    /// Represents the pipe asset handler.
    /// </summary>
    public class PipeAssetHandler : AssetHandler
    {
        /// <summary>
        /// Gets the asset extension for which the <see cref="AssetHandler" /> is registered.
        /// </summary>
        /// <value>
        /// The extension.
        /// </value>
        public override string Extension => "pipe";

        /// <summary>
        /// Imports an asset.
        /// </summary>
        /// <param name="assetInfo">The asset information.</param>
        /// <returns>
        /// The imported asset.
        /// </returns>
        protected internal override object Import(AssetInfo assetInfo)
        {
            // Reads the surrogate and creates the asset and its shared data; the fields set below
            // all live on the shared data and are shared by every instance of this asset.
            AssetHandlerHelper.ImportPrimitiveBuilding<PipeAssetSurrogate, Pipe, PipeSharedData>(assetInfo,
                out var surrogate, out var asset, out var sharedData);

            sharedData.Height = surrogate.Height;
            sharedData.LofterIngredients = surrogate.LofterIngredients.Select(x => x.ToLofterIngredient()).ToArray();
            // The embankment set is the normal ingredients followed by the embankment ones, so the
            // embankment mesh contains the plain pipe plus its base.
            sharedData.WithEmbankmentLofterIngredients = sharedData.LofterIngredients.Concat(surrogate.EmbankmentLofterIngredients.Select(x => x.ToLofterIngredient())).ToArray();
            // Mesh names from the file are resolved to variant meshes here; a type listed in this
            // dictionary skips lofting entirely.
            sharedData.Meshes = surrogate.Meshes.ToDictionary(x => x.Key, x => LazyManager<MeshVariantManager>.Current.Get(x.Value));

            // Initialize with any type.
            asset.SetType(PipeType.Straight, false);

            // SetType must run after the shared data is filled, because building the mesh reads
            // the height and ingredients.
            return asset;
        }
    }
}

/*
 * Imports a "trainunit" asset by running the shared vehicle-unit import and then attaching the
 * train-specific parts: cab setting, smoke emitters, bogies, audio, animation, bounds and an
 * optional interior. Recipe and surrogate registration come last. Bogies are created and stored in
 * order of descending offset. When the audio has a clacks source, every axle position along the
 * unit is worked out from the bogie offsets plus each bogie's axle offsets. CreateSharedData
 * extends the base shared data with an interior built from mesh lookups when the surrogate
 * describes one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainUnitAssetHandler : VehicleUnitAssetHandler<TrainUnitAssetSurrogate, TrainUnit, TrainUnitSharedData, TrainCoupling, TrainRecipe>
    {
        public override string Extension
        {
            get
            {
                return "trainunit";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            TrainUnitAssetSurrogate surrogate;
            TrainUnit trainUnit;
            base.ImportVehicleUnit(assetInfo, out surrogate, out trainUnit, 0.01f);
            VehicleUnitSharedData sharedData = trainUnit.SharedData;
            VehicleUnitCab? cab = surrogate.Cab;
            // An explicit cab in the file is used as given; otherwise GetDefaultCab picks one from
            // the unit type.
            sharedData.Cab = ((cab != null) ? cab.GetValueOrDefault() : this.GetDefaultCab(trainUnit.SharedData));
            if (surrogate.Smokes != null)
            {
                TrainSmoke[] array = new TrainSmoke[surrogate.Smokes.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    TrainUnitAssetSurrogate.TrainSmokeInfo trainSmokeInfo = surrogate.Smokes[i];
                    TrainSmoke trainSmoke = Manager<AssetLibrary>.Current.Instantiate<TrainSmoke>(trainSmokeInfo.Uri, trainUnit.ExteriorTransform);
                    // Emitters are parented to the exterior transform and raised 0.05 above the
                    // file's position, so (0, 3.2, 4) becomes (0, 3.25, 4).
                    trainSmoke.transform.localPosition = trainSmokeInfo.EmitterPosition + Vector3.up * 0.05f;
                    array[i] = trainSmoke;
                }
                trainUnit.Smokes = array;
            }
            List<TrainBogie> list = new List<TrainBogie>();
            // Bogies is enumerated without a null check, so a unit asset must list its bogies;
            // offsets 5 and -5 put the bogie at 5 first.
            foreach (TrainUnitAssetSurrogate.TrainBogieInfo trainBogieInfo in surrogate.Bogies.OrderByDescending((TrainUnitAssetSurrogate.TrainBogieInfo x) => x.Offset))
            {
                TrainBogie trainBogie = Manager<AssetLibrary>.Current.Instantiate<TrainBogie>(trainBogieInfo.Uri, trainUnit.transform);
                trainBogie.transform.localPosition = new Vector3(0f, 0f, trainBogieInfo.Offset);
                trainBogie.Offset = trainBogieInfo.Offset;
                trainBogie.Anchor1 = trainBogieInfo.Anchor1;
                trainBogie.Anchor2 = trainBogieInfo.Anchor2;
                trainBogie.Secondary = trainBogieInfo.Secondary;
                list.Add(trainBogie);
            }
            trainUnit.Bogies = list.ToArray();
            if (surrogate.AudioUri != null)
            {
                TrainAudio trainAudio = Manager<AssetLibrary>.Current.Instantiate<TrainAudio>(surrogate.AudioUri, trainUnit.transform);
                trainAudio.TrainUnit = trainUnit;
                trainUnit.Audio = trainAudio;
                // Axle positions are computed only when the audio asset produced a clacks source.
                if (trainAudio.Clacks)
                {
                    // Each entry is a bogie offset plus one of its axle offsets; bogies at 5 and
                    // -5, each with axles at 1 and -1, give 6, 4, -4, -6.
                    trainAudio.Axles = trainUnit.Bogies.SelectMany((TrainBogie x) => x.SharedData.AxleOffsets, (TrainBogie x, float y) => x.Offset + y).ToArray<float>();
                }
            }
            ImportAnimation(surrogate, trainUnit);
            this.CalculateBounds(trainUnit);
            if (surrogate.Interior != null)
            {
                // The interior mesh data was already placed in the shared data by
                // CreateSharedData.
                base.ImportInterior(trainUnit);
            }
            this.RegisterRecipe(surrogate, trainUnit);
            // Registration happens after the unit is fully assembled and is keyed by the asset id.
            this.RegisterSurrogate(trainUnit.SharedData.AssetId, surrogate);
            return trainUnit;
        }

        /// <summary>
        /// Adds a TrainInterior to the base shared data when the surrogate has one. Its main mesh
        /// and each submesh mesh are fetched by URI from the mesh variant manager.
        /// </summary>
        protected override TrainUnitSharedData CreateSharedData(AssetInfo assetInfo, TrainUnitAssetSurrogate surrogate)
        {
            TrainUnitSharedData result = base.CreateSharedData(assetInfo, surrogate);
            TrainUnitAssetSurrogate.TrainInteriorInfo interior = surrogate.Interior;
            if (interior != null)
            {
                // Interior.Submeshes is enumerated directly, so an interior entry must include a
                // submesh list.
                TrainInterior trainInterior = new TrainInterior
                {
                    Mesh = LazyManager<MeshVariantManager>.Current.Get(interior.MeshUri),
                    HideExterior = interior.HideExterior,
                    Submeshes = (from submeshInfo in surrogate.Interior.Submeshes
                                 let mesh = LazyManager<MeshVariantManager>.Current.Get(submeshInfo.MeshUri)
                                 select submeshInfo.ToVehicleInteriorSubmesh(mesh)).ToList<TrainInteriorSubmesh>()
                };
                result.Interior = trainInterior;
            }
            return result;
        }

        /// <summary>
        /// Unpowered units default to no cab, and every other unit type defaults to cabs at both
        /// ends.
        /// </summary>
        private VehicleUnitCab GetDefaultCab(VehicleUnitSharedData sharedData)
        {
            if (sharedData.Type != VehicleUnitType.Unpowered)
            {
                return VehicleUnitCab.Both;
            }
            return VehicleUnitCab.None;
        }
    }
}

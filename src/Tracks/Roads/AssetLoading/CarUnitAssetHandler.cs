/*
 * Imports a "carunit" vehicle. The shared vehicle import creates the unit and its shared data.
 * This handler then places axles, smoke emitters and audio as children instantiated from other
 * assets by URI, and reshapes them to the unit's dimensions. Animation, bounds, the optional
 * interior and the recipe and surrogate registration follow in that order. CreateSharedData adds a
 * CarInterior only when the file has one, which later decides whether ImportInterior runs.
 */
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarUnitAssetHandler : VehicleUnitAssetHandler<CarUnitAssetSurrogate, CarUnit, CarUnitSharedData, CarCoupling, CarRecipe>
    {
        public override string Extension => "carunit";

        protected internal override object Import(AssetInfo assetInfo)
        {
            ImportVehicleUnit(assetInfo, out var surrogate, out var vehicle, 0.15f);

            // Missing offsets fall back to the unit's ends. A length of 4 puts coupling 1 at +2
            // and coupling 2 at -2.
            vehicle.SharedData.Coupling1Offset = surrogate.Coupling1Offset ?? vehicle.SharedData.Length / 2f;
            vehicle.SharedData.Coupling2Offset = surrogate.Coupling2Offset ?? -(vehicle.SharedData.Length / 2f);

            if (surrogate.Axles != null)
            {
                foreach (var axleInfo in surrogate.Axles)
                {
                    var axle = Manager<AssetLibrary>.Current.Instantiate<CarAxle>(axleInfo.Uri, vehicle.transform);
                    // Each axle sits along the unit's z axis at its Offset.
                    axle.transform.localPosition = new Vector3(0f, 0, axleInfo.Offset);

                    // Each wheel sits HalfTrack to either side and WheelRadius up. With radius 0.3
                    // and half track 0.8, the right wheel ends up at (0.8, 0.3, 0).
                    axle.RightWheel.transform.localPosition = new Vector3(axleInfo.HalfTrack, axle.SharedData.WheelRadius, 0f);
                    axle.LeftWheel.transform.localPosition = new Vector3(-axleInfo.HalfTrack, axle.SharedData.WheelRadius, 0f);
                    axle.Offset = axleInfo.Offset;
                    axle.Steered = axleInfo.Steered;
                }
            }

            if (surrogate.Smokes != null)
            {
                var smokes = new CarSmoke[surrogate.Smokes.Length];

                for (var i = 0; i < smokes.Length; i++)
                {
                    var smokeInfo = surrogate.Smokes[i];

                    var smoke = Manager<AssetLibrary>.Current.Instantiate<CarSmoke>(smokeInfo.Uri, vehicle.ExteriorTransform);
                    smoke.transform.localRotation = Quaternion.Euler(smokeInfo.EmitterRotation);
                    // The emitter is nudged 0.05 along its own rotated up axis. With no rotation,
                    // it moves straight up by 0.05.
                    smoke.transform.localPosition = smokeInfo.EmitterPosition + smoke.transform.localRotation * Vector3.up * 0.05f;

                    smokes[i] = smoke;
                }

                vehicle.Smokes = smokes;
            }

            if (surrogate.AudioUri != null)
            {
                var audio = Manager<AssetLibrary>.Current.Instantiate<CarAudio>(surrogate.AudioUri, vehicle.transform);
                audio.CarUnit = vehicle;
                vehicle.Audio = audio;
                // Audio goes half a unit up, at the largest z of the exterior renderer's bounds.
                audio.transform.localPosition = new Vector3(0f, 0.5f, vehicle.ExteriorMeshRenderer.bounds.max.z);
            }

            ImportAnimation(surrogate, vehicle);

            CalculateBounds(vehicle);

            // Interior is set only by CreateSharedData, and only when the surrogate carries one.
            if (vehicle.SharedData.Interior != null)
            {
                ImportInterior(vehicle);
            }

            RegisterRecipe(surrogate, vehicle);
            // The surrogate is stored under the unit's asset id.
            RegisterSurrogate(vehicle.SharedData.AssetId, surrogate);

            return vehicle;
        }

        /// <summary>
        /// Extends the base shared data with a CarInterior built from the surrogate's interior
        /// mesh, its HideExterior flag and its submeshes. Each submesh's mesh is fetched by URI
        /// before ToVehicleInteriorSubmesh adds its steer animation.
        /// </summary>
        protected override CarUnitSharedData CreateSharedData(AssetInfo assetInfo, CarUnitAssetSurrogate surrogate)
        {
            var sharedData = base.CreateSharedData(assetInfo, surrogate);

            var interiorSurrogate = surrogate.Interior;

            if (interiorSurrogate != null)
            {
                var sharedDataInterior = new CarInterior()
                {
                    Mesh = LazyManager<MeshVariantManager>.Current.Get(interiorSurrogate.MeshUri),
                    HideExterior = interiorSurrogate.HideExterior,
                    Submeshes = surrogate.Interior.Submeshes.Select(submeshInfo =>
                    {
                        var mesh = LazyManager<MeshVariantManager>.Current.Get(submeshInfo.MeshUri);
                        return submeshInfo.ToVehicleInteriorSubmesh(mesh);
                    }).ToList()
                };

                sharedData.Interior = sharedDataInterior;
            }

            return sharedData;
        }
    }
}

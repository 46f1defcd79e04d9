/*
 * Builds a CarAxle game object from a "caraxle" file. The object gets shared data carrying the
 * asset id, an optional wheel mesh and the wheel radius, plus right and left wheel child
 * transforms. The wheels stay at the axle origin here; CarUnitAssetHandler later spreads them by
 * half track and lifts them by WheelRadius.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarAxleAssetHandler : AssetHandler
    {
        public override string Extension => "caraxle";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<CarAxleAssetSurrogate>(assetInfo);

            var gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri);

            var sharedData = AssetHandlerHelper.CreateSharedData<CarAxleSharedData>(assetInfo);
            sharedData.AssetId = assetInfo.Id;

            // With no URI, WheelMesh is left unset.
            if (surrogate.WheelMeshUri != null)
            {
                sharedData.WheelMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.WheelMeshUri);
            }

            sharedData.WheelRadius = surrogate.WheelRadius;

            var carAxle = gameObject.AddComponent<CarAxle>();
            carAxle.SharedData = sharedData;

            var rightWheelTransform = AssetHandlerHelper.AddChildTransform(carAxle, "RightWheel");
            rightWheelTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            carAxle.RightWheel = rightWheelTransform;

            var leftWheelTransform = AssetHandlerHelper.AddChildTransform(carAxle, "LeftWheel");
            // The left wheel is turned 180° about Y, mirroring the right wheel's orientation.
            leftWheelTransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            carAxle.LeftWheel = leftWheelTransform;

            // Called with an empty mapping, only after both wheel transforms are assigned.
            carAxle.InvalidateMeshes(new Dictionary<Mesh, Mesh>());

            return carAxle;
        }
    }
}

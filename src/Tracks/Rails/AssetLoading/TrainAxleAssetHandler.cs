/*
 * Imports a "trainaxle" asset as a TrainAxle on a new game object. Its shared data is filled with
 * the asset id, the mesh fetched from the mesh variant manager by URI, and the wheel radius.
 * InvalidateMeshes is called last, only after SharedData already holds the mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainAxleAssetHandler : AssetHandler
    {
        public override string Extension
        {
            get
            {
                return "trainaxle";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            TrainAxleAssetSurrogate trainAxleAssetSurrogate = AssetHandler.LoadData<TrainAxleAssetSurrogate>(assetInfo, null, null);
            GameObject gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri, null);
            TrainAxleSharedData trainAxleSharedData = AssetHandlerHelper.CreateSharedData<TrainAxleSharedData>(assetInfo);
            trainAxleSharedData.AssetId = assetInfo.Id;
            trainAxleSharedData.Mesh = LazyManager<MeshVariantManager>.Current.Get(trainAxleAssetSurrogate.MeshUri);
            // The bogie importer places each axle at this height above the bogie's origin.
            trainAxleSharedData.WheelRadius = trainAxleAssetSurrogate.WheelRadius;
            TrainAxle trainAxle = gameObject.AddComponent<TrainAxle>();
            trainAxle.SharedData = trainAxleSharedData;
            trainAxle.InvalidateMeshes(new Dictionary<Mesh, Mesh>());
            return trainAxle;
        }
    }
}

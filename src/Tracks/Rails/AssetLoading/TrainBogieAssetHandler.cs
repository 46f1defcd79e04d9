/*
 * Imports a "trainbogie" asset as a TrainBogie with fresh shared data holding the asset id and
 * axle offset. A mesh renderer and mesh are added only when the surrogate names a mesh. Axle
 * offsets are stored sorted from largest to smallest. Each axle that has a URI is instantiated as
 * a child, raised by its wheel radius and placed at its offset along z. Without an axle list the
 * offsets become an empty array rather than null, so the train unit importer can enumerate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.Tracks.Rails.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainBogieAssetHandler : AssetHandler
    {
        public override string Extension
        {
            get
            {
                return "trainbogie";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            TrainBogieAssetSurrogate trainBogieAssetSurrogate = AssetHandler.LoadData<TrainBogieAssetSurrogate>(assetInfo, null, null);
            GameObject gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri);
            TrainBogie trainBogie = gameObject.AddComponent<TrainBogie>();
            trainBogie.SharedData = AssetHandlerHelper.CreateSharedData<TrainBogieSharedData>(assetInfo);
            trainBogie.SharedData.AssetId = assetInfo.Id;
            trainBogie.SharedData.AxleOffset = trainBogieAssetSurrogate.AxleOffset;
            if (trainBogieAssetSurrogate.MeshUri != null)
            {
                gameObject.AddMeshRenderer(null);
                trainBogie.SharedData.Mesh = LazyManager<MeshVariantManager>.Current.Get(trainBogieAssetSurrogate.MeshUri);
                trainBogie.InvalidateMeshes(new Dictionary<Mesh, Mesh>());
            }

            if (trainBogieAssetSurrogate.Axles != null)
            {
                // Sorted in descending order, so offsets 1.2, -1.2, 0 are stored as 1.2, 0, -1.2;
                // an entry without a URI still contributes its offset.
                trainBogie.SharedData.AxleOffsets = (from x in trainBogieAssetSurrogate.Axles
                                                     select x.Offset).OrderByDescending((float x) => x).ToArray<float>();
                TrainBogieAssetSurrogate.TrainAxleInfo[] axles = trainBogieAssetSurrogate.Axles;
                foreach (TrainBogieAssetSurrogate.TrainAxleInfo trainAxleInfo in axles)
                {
                    // Entries without a URI get no axle model.
                    if (trainAxleInfo.Uri != null)
                    {
                        TrainAxle trainAxle = Manager<AssetLibrary>.Current.Instantiate<TrainAxle>(trainAxleInfo.Uri, trainBogie.transform);
                        // A wheel radius of 0.45 and an offset of -1.2 place the axle at (0, 0.45,
                        // -1.2) relative to the bogie.
                        trainAxle.transform.localPosition = new Vector3(0f, trainAxle.SharedData.WheelRadius, trainAxleInfo.Offset);
                    }
                }
            }
            else
            {
                trainBogie.SharedData.AxleOffsets = Array.Empty<float>();
            }
            return trainBogie;
        }
    }
}

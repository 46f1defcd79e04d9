/*
 * Extends the generic smoke description with float-keyed tables of tint colours, intensities and
 * sizes. The handler combines tint with intensity into a gradient and turns size into a curve.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainSmokeAssetSurrogate : SmokeAssetSurrogate
    {
        public Dictionary<float, float> IntensityOverPower { get; set; }

        public Dictionary<float, float> SizeOverPower { get; set; }

        public Dictionary<float, Color32> TintOverPower { get; set; }
    }
}

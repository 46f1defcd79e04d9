/*
 * Extra smoke data for cars: power-keyed tint colours, intensity and size, plus a spawn radius.
 * CarSmokeAssetHandler turns these into a gradient, a curve and the shape radius.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarSmokeAssetSurrogate : SmokeAssetSurrogate
    {
        public Dictionary<float, float> IntensityOverPower { get; set; }

        public Dictionary<float, float> SizeOverPower { get; set; }

        public float SpawnRadius { get; set; }

        public Dictionary<float, Color32> TintOverPower { get; set; }
    }
}

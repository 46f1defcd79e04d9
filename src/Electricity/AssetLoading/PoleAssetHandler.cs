/*
 * Imports pole assets. The shared building helper produces a PoleAssetSurrogate and a Pole from
 * the asset info, and Import then copies the five pole-only settings onto the building.
 */
using QuateRel.Serialization;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Buildings.AssetLoading;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.Electricity.AssetLoading
{
    public class PoleAssetHandler : AssetHandler
    {
        public override string Extension => "pole";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<PoleAssetSurrogate, Pole, BuildingSharedData>(assetInfo, out var surrogate, out var building, out var sharedData);

            building.ConnectionRadius = surrogate.ConnectionRadius;
            building.PoweringRadius = surrogate.PoweringRadius;
            // The array is assigned by reference, so the Pole and the surrogate hold the same
            // array; Pole.Awake averages it and GetNearestWorldConnectorPosition picks from it.
            building.LocalConnectorPositions = surrogate.ConnectorPositions;
            building.ShouldRotateToWire = surrogate.ShouldRotateToWire;
            building.Tension = surrogate.Tension;

            return building;
        }
    }

    /// <summary>
    /// Holds the pole settings read from the asset on top of the base building fields; Import
    /// copies each one onto the Pole.
    /// </summary>
    public class PoleAssetSurrogate : BuildingAssetSurrogate
    {
        public int ConnectionRadius { get; set; }
        public Vector3[] ConnectorPositions { get; set; }
        public int PoweringRadius { get; set; }
        public bool ShouldRotateToWire { get; set; }
        public float Tension { get; set; }

    }
}

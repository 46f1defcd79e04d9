/*
 * Imports a road station asset. It builds the building and shared data, copies the freight,
 * passenger, range and naming settings, registers a recipe and converts each listed road into a
 * recipe road. Conflicting road settings are dropped with a warning instead of failing the import.
 * A track index survives only when some road of that track has stops; all other track indices are
 * warned about and cleared after every road is converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Tracks.Roads.AssetLoading {
	public class RoadStationAssetHandler : AssetHandler {
		public override string Extension {
			get {
				return "roadstation";
			}
		}

		protected internal override object Import(AssetInfo assetInfo) {
			RoadStation building;
			RoadStationAssetSurrogate surrogate;
			VehicleStationSharedData data;
			AssetHandlerHelper.ImportBuilding(assetInfo, out surrogate, out building, out data);
			data.Freight = surrogate.Freight;
			data.Passenger = surrogate.Passenger;
			// Default range is 17 for passenger stations and 15 otherwise, then scaled and
			// rounded. For example, no range, a passenger station and a multiplier of 1.2 give
			// 20.4, which rounds to 20.
			data.Range = UnityEngine.Mathf.RoundToInt((surrogate.Range ?? (data.Passenger ? 17 : 15)) * (surrogate.RangeMultiplier ?? 1f));
			data.UseSimpleNames = surrogate.UseSimpleNames;
			RoadStationRecipe recipe = AssetHandlerHelper.RegisterBuildingRecipe<RoadStationRecipe>(building, surrogate.ResearchUri, surrogate.Hidden);
			HashSet<int> tracks = new HashSet<int>();
			HashSet<int> tracksWithStops = new HashSet<int>();
			recipe.Roads = surrogate.Roads.Select((x, i) => {
				bool handle = x.Handle;
				int? trackIndex = x.TrackIndex;
				int[] stops = x.Stops;
				// A signed distance of zero counts as outside the station footprint.
				bool outside = BuildingHelper.GetDistanceSigned(x.Position, LazyManager<RoadManager>.Current.GetSize(x.RoadType).RotateSize(x.Rotation), Xyz.Zero, building.Size) >= 0;
				// Checks run in this order: stops remove the handle flag, a handle loses its track
				// index, and a road outside loses its stops and track index. An empty stops array
				// still removes the handle flag but is not cleared outside.
				if (stops != null && handle) {
					handle = false;
					UnityEngine.Debug.LogWarning($"{assetInfo.Uri} Road with stops can't be a handle, value ignored (road index: {i}).");
				}
				if (handle && trackIndex != null) {
					trackIndex = null;
					UnityEngine.Debug.LogWarning($"{assetInfo.Uri} Road handle can't have a track index, value ignored (road index: {i}).");
				}
				if (outside) {
					if (stops != null && stops.Length > 0) {
						stops = null;
						UnityEngine.Debug.LogWarning($"{assetInfo.Uri} Road outside of the station size can't be a stop, value ignored (road index: {i}).");
					}
					if (trackIndex != null) {
						trackIndex = null;
						UnityEngine.Debug.LogWarning($"{assetInfo.Uri} Road outside of the station size can't have a track index, value ignored (road index: {i}).");
					}
				}
				if (trackIndex != null) {
					tracks.Add(trackIndex.Value);
					// Any stops array that is not null, even an empty one, marks the track as
					// having stops.
					if (stops != null) {
						tracksWithStops.Add(trackIndex.Value);
					}
				}
				return new RoadStationRecipe.RoadStationRecipeRoad {
					AssetId = Manager<AssetLibrary>.Current.GetAssetId(x.Uri),
					RoadType = x.RoadType,
					Position = x.Position,
					Rotation = x.Rotation,
					RebuildMode = handle ? RebuildMode.ReplaceSameAsset : RebuildMode.Replace,
					TrackIndex = trackIndex,
					Stops = stops
				};
			}).ToArray();
			foreach (int track in tracks) {
				if (!tracksWithStops.Contains(track)) {
					UnityEngine.Debug.LogWarning($"{assetInfo.Uri} Track {track} has no stops and will be ignored.");
				}
			}
			// This second pass runs once all tracks are known and clears the indices of tracks
			// that never had stops.
			foreach (var road in recipe.Roads) {
				if (road.TrackIndex != null && !tracksWithStops.Contains(road.TrackIndex.Value)) {
					road.TrackIndex = null;
				}
			}
			return building;
		}
	}
}

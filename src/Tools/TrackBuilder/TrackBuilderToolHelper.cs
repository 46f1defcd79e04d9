/*
 * Small helpers for the track builder tool. They check that none of the tracks to remove is
 * blocked, show an error hint when one is, and give display strings for tool modes,
 * electrification modes and the chosen asset.
 */
using System;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.TrackBuilder {
    public static class TrackBuilderToolHelper {
        /// <summary>
        /// Null entries are skipped, and an empty list passes.
        /// </summary>
        public static bool CanBeRemovedSafe<TTrack>(UniqueList<TTrack> tracksToRemove) where TTrack : Track {
            for (int index = 0; index < tracksToRemove.Count; ++index) {
                var track = tracksToRemove[index];
                if (track != null && !track.CanBeRemovedSafe) {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// On failure, shows the occupied-by-vehicle error with the price at worldPosition and
        /// returns false. On success it shows nothing.
        /// </summary>
        public static bool Validate<TTrack>(double price, Vector3 worldPosition, UniqueList<TTrack> tracksToRemove) where TTrack : Track {
            if (!CanBeRemovedSafe(tracksToRemove)) {
                ToolHintManager.Current.ShowError(worldPosition, price, S.OccupiedByVehicle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enum values outside the listed cases throw ArgumentOutOfRangeException.
        /// </summary>
        public static DisplayString ToDisplayString(TrackBuilderToolMode mode) =>
            mode switch {
                TrackBuilderToolMode.Default => S.TrackBuilderToolModeDefault,
                TrackBuilderToolMode.Bridge => S.TrackBuilderToolModeBridge,
                TrackBuilderToolMode.Tunnel => S.TrackBuilderToolModeTunnel,
                _ => throw new ArgumentOutOfRangeException()
            };

        public static DisplayString ToDisplayString(RailElectrificationMode mode) =>
            mode switch {
                RailElectrificationMode.None => S.RailElectrificationModeNone,
                RailElectrificationMode.Right => S.RailElectrificationModeRight,
                RailElectrificationMode.Left => S.RailElectrificationModeLeft,
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// A null asset shows the none label.
        /// </summary>
        public static DisplayString GetAssetDisplayName(Building asset) => asset != null ? asset.DisplayName : S.TrackBuilderToolNone;
    }
}

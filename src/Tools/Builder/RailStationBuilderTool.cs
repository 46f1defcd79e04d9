/*
 * Builds rail stations whose width and length the player sets with hotkeys. The sizes are stored
 * per station asset in a settings object fetched on Activate, clamped to the asset's limits and
 * defaulting to the asset's default size. Each InvalidateGhost applies held hotkeys. When width,
 * length or asset differ from the last call, it generates a recipe for that size and removes the
 * current ghost; CreateGhost sizes any new ghost from Width and Length. The recipe's rails give
 * the tracks, stops and track indices the base station tool uses.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Builder
{
    public class RailStationBuilderTool : VehicleStationBuilderTool
    {
        public RailStationBuilderTool(RailStation asset)
            : base(null)
        {
            Asset = asset;
        }

        public RailStation Asset { get; private set; }

        public int Length
        {
            // Needs ToolSettings, which is null until Activate runs.
            get => ToolSettings.GetLength(Asset);
            // Clamped here, so with MinLength 2 and MaxLength 8, setting 9 stores 8; the settings
            // object itself does not clamp.
            set => ToolSettings.SetLength(Asset, Mathf.Clamp(value, MinLength, MaxLength));
        }

        public int MaxLength => Asset.SharedData.MaxLength;

        public int MaxWidth => Asset.SharedData.MaxWidth;

        public int MinLength => Asset.SharedData.MinLength;

        public int MinWidth => Asset.SharedData.MinWidth;

        public int Width
        {
            get => ToolSettings.GetWidth(Asset);
            set => ToolSettings.SetWidth(Asset, Mathf.Clamp(value, MinWidth, MaxWidth));
        }

        protected RailStationRecipe Recipe
        {
            get => (RailStationRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        protected RailStationBuilderToolSettings ToolSettings { get; private set; }

        public override void Activate()
        {
            base.Activate();
            // Settings are kept per tool type, so sizes chosen earlier come back on the next
            // activation.
            ToolSettings = LazyManager<ToolSettingsManager>.Current.GetOrCreate<RailStationBuilderToolSettings>(GetType());
        }

        protected override void CreateGhost(BuildingRotation rotation)
        {
            RailStation ghost = Object.Instantiate(Asset);
            // Size is set from width and length before the copy is rotated and rebuilt.
            ghost.Size = ghost.GetSize(Width, Length);
            ghost.SetRotation(rotation);
            ghost.Rebuild();
            ghost.transform.position += Vector3.up * 0.01f;
            Ghost = ghost;
        }

        protected override BuildingRecipeTrack[] GetRecipes()
        {
            return Recipe.Rails;
        }

        protected override int[] GetStops(BuildingRecipeTrack trackRecipe)
        {
            return ((RailStationRecipe.RailStationRecipeRail)trackRecipe).Stops;
        }

        protected override Track GetTrack(BuildingRecipeTrack trackRecipe)
        {
            return RailHandler.GetTrack(((BuildingRecipeRail)trackRecipe));
        }

        protected override int? GetTrackIndex(BuildingRecipeTrack trackRecipe)
        {
            return ((RailStationRecipe.RailStationRecipeRail)trackRecipe).TrackIndex;
        }

        protected override string GetValidGhostToolHintMessage(double price, Vector3 hintPosition)
        {
            return ToolHelper.FormatDistance(Length);
        }

        protected override void InvalidateGhost()
        {
            // Each call changes a held dimension by one step, so a held key keeps stepping until
            // the clamp stops it.
            if (ToolHelper.IsHotkeyHold((Hotkey)Manager<Settings>.Current.IncreaseStationWidthKey))
            {
                Width++;
            }

            if (ToolHelper.IsHotkeyHold((Hotkey)Manager<Settings>.Current.DecreaseStationWidthKey))
            {
                Width--;
            }

            if (ToolHelper.IsHotkeyHold((Hotkey)Manager<Settings>.Current.IncreaseStationLengthKey))
            {
                Length++;
            }

            if (ToolHelper.IsHotkeyHold((Hotkey)Manager<Settings>.Current.DecreaseStationLengthKey))
            {
                Length--;
            }

            State state = new State
            {
                Width = Width,
                Length = Length,
                Asset = Asset
            };

            // Comparing with a State? that has no value returns false, so the first call always
            // generates a recipe.
            if (!state.Equals(_state))
            {
                // Removing the ghost drops the one built for the old size.
                Recipe = RailStationRecipe.GenerateRecipe(Width, Length, Asset);
                RemoveGhost();
                _state = state;
            }
        }

        protected override void SetupHotkeyPanel()
        {
            // Length and width rows come before the base tool's rows.
            LazyManager<HotkeyPanel>.Current.Add(S.ChangeLength).AddKey(Manager<Settings>.Current.DecreaseStationLengthKey).AddKey(Manager<Settings>.Current.IncreaseStationLengthKey);
            LazyManager<HotkeyPanel>.Current.Add(S.ChangeWidth).AddKey(Manager<Settings>.Current.DecreaseStationWidthKey).AddKey(Manager<Settings>.Current.IncreaseStationWidthKey);
            base.SetupHotkeyPanel();
        }

        private State? _state;

        protected class RailStationBuilderToolSettings
        {
            /// <summary>
            /// The first read stores the asset's default, so later reads return it until SetLength
            /// changes it.
            /// </summary>
            public int GetLength(RailStation asset)
            {
                if (!_assetToLength.TryGetValue(asset, out int value))
                {
                    _assetToLength[asset] = value = asset.SharedData.DefaultLength;
                }

                return value;
            }

            public int GetWidth(RailStation asset)
            {
                if (!_assetToWidth.TryGetValue(asset, out int value))
                {
                    _assetToWidth[asset] = value = asset.SharedData.DefaultWidth;
                }

                return value;
            }

            public void SetLength(RailStation asset, int value)
            {
                _assetToLength[asset] = value;
            }

            public void SetWidth(RailStation asset, int value)
            {
                _assetToWidth[asset] = value;
            }

            private readonly Dictionary<RailStation, int> _assetToLength = new Dictionary<RailStation, int>();
            private readonly Dictionary<RailStation, int> _assetToWidth = new Dictionary<RailStation, int>();
        }

        /// <summary>
        /// Compared field by field to detect a change of size or asset.
        /// </summary>
        private struct State
        {
            public RailStation Asset;
            public int Length;
            public int Width;
        }
    }
}

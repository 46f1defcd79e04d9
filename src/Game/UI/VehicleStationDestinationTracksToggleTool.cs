/*
 * Runs as an interactive tool that lets the player choose which platforms of a station a
 * destination uses, by clicking that station's tracks in the world. The constructor copies the
 * destination's selected platform indexes into a working list. Activate requests white mode, tints
 * each platform by selection, moves the camera and opens a tooltip. OnUpdate keeps the tooltip at
 * the cursor and toggles the platform under a click. Deactivate releases white mode, clears the
 * station tint and closes the tooltip. Listeners read the working selection through Platforms when
 * OnToggleTrack or OnDeactivating fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleStationDestinationTracksToggleTool : ITool
    {
        private readonly VehicleStationDestination _destination;
        private readonly List<int> _platforms;

        public event Action OnDeactivating;
        public event Action OnToggleTrack;

        /// <summary>
        /// Returns null when every platform is selected, which the tooltip shows as any track. With
        /// four platforms, {0,1,2,3} gives null and {0,2} gives that list.
        /// </summary>
        public List<int> Platforms => _platforms.Count != GetAllPlatforms().Count ? _platforms : null;

        private Tooltip _tooltip;

        private static Color DefaultTrackColor => GameColors.WhiteModeSubtleCompanyTintColor;
        private static Color SelectedTrackColor => GameColors.WhiteModeCompanyTintColor;

        public VehicleStationDestinationTracksToggleTool(VehicleStationDestination destination)
        {
            _destination = destination;
            _platforms = destination.GetSelectedPlatformIndexes().ToList();
        }

        public void Activate()
        {
            LazyManager<WhiteMode>.Current.Request();

            var selectedPlatforms = _destination.GetSelectedPlatforms();
            var allPlatforms = GetAllPlatforms();

            for (var i = 0; i < allPlatforms.Count; i++)
            {
                var platform = allPlatforms[i];
                var isSelected = selectedPlatforms.Contains(platform);

                InvalidatePlatformTint(platform, isSelected);
            }

            GameCameraViewHelper.TryGoTo(_destination.Target, 70f);

            _tooltip = UIManager.Current.CreateFrame<Tooltip>(Input.mousePosition);
            InvaliteTooltipText();
            _tooltip.GetComponent<Canvas>().overridePixelPerfect = false;
            _tooltip.Show();
        }

        /// <summary>
        /// Always reports success. The WhiteMode Release here pairs with the Request in Activate.
        /// </summary>
        public bool Deactivate(bool soft)
        {
            LazyManager<WhiteMode>.Current.Release();
            _destination.Location.VehicleStation.SetTint(null);
            _tooltip.Close();

            OnDeactivating?.Invoke();

            return true;
        }

        public bool OnUpdate()
        {
            // Places the tooltip 10 pixels left of and 16 below the cursor, then divides by the UI
            // scale. At scale 2, a cursor at (500,300) gives (245,142).
            _tooltip.RectTransform.anchoredPosition = ((Vector2) Input.mousePosition + new Vector2(-10, -16)) / UIManager.Current.Scale;
            _tooltip.ClampPositionToScreen();

            // Nothing counts as hovered while the pointer is over UI.
            var overTrack = InputHelper.OverUI ? null : ObjectRaycaster.Get<Track>();

            var station = _destination.Location.VehicleStation;
            var overStation = overTrack?.Parent as VehicleStation;

            // Only tracks belonging to this destination's own station react. Tracks of other
            // stations fall through to the default return.
            if (overStation != null && overStation == station)
            {
                Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);

                if (InputHelper.WorldMouseDown)
                {
                    for (var platformIndex = 0; platformIndex < overStation.Platforms.Length; platformIndex++)
                    {
                        var platform = overStation.Platforms[platformIndex];

                        // Looks for the platform that owns the clicked track. Its position in the
                        // station's array is the index stored in _platforms.
                        if (Array.IndexOf(platform.Tracks, overTrack) > -1)
                        {
                            Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);

                            TogglePlatform(platform, platformIndex);

                            // A handled click returns false. Otherwise the result is
                            // InputHelper.MouseDown, so a press anywhere else returns true.
                            return false;
                        }
                    }
                }
            }

            return InputHelper.MouseDown;
        }

        private static void InvalidatePlatformTint(VehicleStationPlatform track, bool selected)
        {
            foreach (var actualTrack in track.Tracks)
            {
                actualTrack.SetTint(selected ? SelectedTrackColor : DefaultTrackColor);
            }
        }

        private ImmutableList<VehicleStationPlatform> GetAllPlatforms() =>
            _destination.Location.VehicleStation.Platforms.ToImmutableList();

        private void InvaliteTooltipText()
        {
            var allPlatforms = GetAllPlatforms();

            _tooltip.Text = _platforms.Count == allPlatforms.Count
                ? S.AnyTrack
                : string.Format(S.NOfTracksSelected, _platforms.Count, allPlatforms.Count);
        }

        /// <summary>
        /// At least one platform always stays selected. Deselecting the last one leaves the list
        /// unchanged and it stays tinted as selected. For example, with {1} selected, clicking
        /// platform 1 keeps {1}, while with {1,3} the list becomes {3}. The tooltip and
        /// OnToggleTrack update in every case.
        /// </summary>
        private void TogglePlatform(VehicleStationPlatform track, int trackIndex)
        {
            var selected = _platforms.Contains(trackIndex);

            if (selected)
            {
                if (_platforms.Count > 1)
                {
                    _platforms.Remove(trackIndex);
                    selected = false;
                }
            }
            else
            {
                _platforms.Add(trackIndex);
                selected = true;
            }

            InvalidatePlatformTint(track, selected);
            InvaliteTooltipText();

            OnToggleTrack?.Invoke();
        }
    }
}

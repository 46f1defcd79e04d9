/*
 * Drops explosions on the terrain. Held hotkeys grow or shrink the radius by one per frame, never
 * below 1, and the hotkey caption shows the current value. A click explodes at the voxel under the
 * cursor, but only on the surface and not on liquid.
 */
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class TNTTool : ITool
    {
        private HotkeyPanelItem _hotkey;
        private int _radius = 5;

        public int Radius
        {
            get => _radius;
            set
            {
                // The radius is held at 1 or more, and the caption is refreshed on every change.
                _radius = Mathf.Max(value, 1);
                InvalidateHotkeyText();
            }
        }

        public void Activate()
        {
            // The caption is left empty here and filled in by InvalidateHotkeyText right after.
            _hotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.DecreaseExplosionRadiusKey)
                .AddKey(Manager<Settings>.Current.IncreaseExplosionRadiusKey);

            InvalidateHotkeyText();
        }

        public bool Deactivate(bool soft)
        {
            LazyManager<HotkeyPanel>.Current.Clear();

            return true;
        }

        public bool OnUpdate()
        {
            if (LazyManager<InputManager>.Current.GetKeyHold(Manager<Settings>.Current.IncreaseExplosionRadiusKey))
            {
                Radius++;
                ToolHelper.PlayHotkeySound();
            }

            if (LazyManager<InputManager>.Current.GetKeyHold(Manager<Settings>.Current.DecreaseExplosionRadiusKey))
            {
                Radius--;
                ToolHelper.PlayHotkeySound();
            }

            if (InputHelper.WorldMouseDown)
            {
                var position = VoxelRaycaster.GetVoxelPosition(Input.mousePosition);
                // Off-surface or liquid voxels cancel the click without an explosion.
                if (!Manager<WorldManager>.Current.IsOnSurface(position) || Manager<WorldManager>.Current.GetVoxel(position, false).IsLiquid)
                {
                    return false;
                }

                LazyManager<TNT>.Current.Explode(position, Radius, true);
            }

            return false;
        }

        private void InvalidateHotkeyText()
        {
            _hotkey.SetCaption($"Power: {Radius}");
        }
    }
}

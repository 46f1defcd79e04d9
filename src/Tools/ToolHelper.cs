/*
 * Shared helpers for building tools. It covers charging the company with a sound and floating
 * price, mapping the cursor to world positions through ray-plane hits, height queries over a
 * footprint, terrain flatten pricing, and hotkey checks that click when triggered.
 */
using System.Linq;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public static class ToolHelper
    {
        /// <summary>
        /// This maps camera yaw to one of four rotations by offsetting it by 135°, dividing by 90
        /// and rounding. For example, a yaw of 45 gives 180/90 = 2, and a yaw of 315 gives 450/90 =
        /// 5, which wraps to 1.
        /// </summary>
        public static BuildingRotation CameraRotationToBuildingRotation() =>
            (BuildingRotation)((Mathf.RoundToInt((CameraController.Current.Camera.transform.eulerAngles.y + 180 - 45) / 90.0f) + 4) % 4);

        public static bool Execute(double price, BudgetItem budgetItem, Vector3 position, Sound successSound, Sound failureSound) =>
            Execute(true, price, budgetItem, position, successSound, failureSound);

        public static bool Execute(bool predicate, double price, BudgetItem budgetItem, Vector3 position, Sound successSound, Sound failureSound)
        {
            // Money is only charged when the predicate holds and the company can pay. Otherwise
            // only the failure sound plays.
            if (predicate && Company.Current.HasEnoughMoney(price))
            {
                Company.Current.AddMoney(-price, budgetItem, true);
                LazyManager<ToolHintManager>.Current.Hide();

                // A zero-price action shows no floating cost.
                if (price != 0)
                {
                    LazyManager<ToolHintManager>.Current.Float(position, price);
                }

                if (successSound != null)
                {
                    Manager<SoundManager>.Current.PlayOnce(successSound);
                }

                return true;
            }

            if (failureSound != null)
            {
                Manager<SoundManager>.Current.PlayOnce(failureSound);
            }

            return false;
        }

        public static string FormatDistance(float distance) =>
            $"{UIFormat.Units.FormatDistance(distance * 5f)} {UIFormat.Units.DistanceUnits}";

        public static Xyz GetBuildPosition(Building building) => GetBuildPosition(building.Size);

        /// <summary>
        /// Half the footprint is subtracted in X and Z so that the building is centred on the
        /// cursor. The result is then rounded to a voxel.
        /// </summary>
        public static Xyz GetBuildPosition(Xyz size) => Xyz.Round(GetCursorPosition() - (Vector3)size.WithY(0) / 2f);

        public static Vector3 GetCursorPosition(int y)
        {
            var mouseRay = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            // The plane sits at y + 1, the top face of level y.
            new Plane(Vector3.up, new Vector3(0, y + 1, 0)).Raycast(mouseRay, out var distanceToPlane);
            return mouseRay.GetPoint(distanceToPlane);
        }

        /// <summary>
        /// This charges each height level crossed between the current and target height. Raising
        /// counts from height+1 up to the target, and lowering counts from height down to target+1.
        /// The total is inflated at the end.
        /// </summary>
        public static double GetFlattenPrice(Xyz xyz, int targetHeight)
        {
            var height = xyz.Y;
            if (height == targetHeight)
            {
                return 0;
            }

            var baseHeight = Manager<WorldManager>.Current.GetOriginalHeight(xyz);
            var price = 0.0;

            if (targetHeight > height)
            {
                for (var h = height + 1; h <= targetHeight; h++)
                {
                    price += GetFlattenPrice(baseHeight, h);
                }
            }
            else
            {
                // For example, going from height 5 down to 3 charges levels 5 and 4.
                for (var h = height; h > targetHeight; h--)
                {
                    price += GetFlattenPrice(baseHeight, h);
                }
            }

            return LazyManager<InflationManager>.Current.InflateExpenses(price);
        }

        /// <summary>
        /// This returns the highest ground-plus-one across the footprint, never lower than
        /// position.Y.
        /// </summary>
        public static int GetMaxHeight(Xyz position, Xyz size)
        {
            var result = position.Y;
            for (var x = position.X; x < position.X + size.X; x++)
            {
                for (var z = position.Z; z < position.Z + size.Z; z++)
                {
                    result = Mathf.Max(result, Manager<WorldManager>.Current.GetHeight(new Xz(x, z)) + 1);
                }
            }

            return result;
        }

        /// <summary>
        /// This counts how often each ground-plus-one height appears in the footprint and returns
        /// the most frequent one. A tie goes to the height first reached in key order. An empty
        /// footprint returns position.Y.
        /// </summary>
        public static int GetMostCommonHeight(Xyz position, Xyz size, ListDictionary<int, int> heightToCount)
        {
            try
            {
                for (var x = position.X; x < position.X + size.X; x++)
                {
                    for (var z = position.Z; z < position.Z + size.Z; z++)
                    {
                        var height = Manager<WorldManager>.Current.GetHeight(new Xz(x, z)) + 1;
                        heightToCount.TryGetValue(height, out var count);
                        heightToCount[height] = count + 1;
                    }
                }

                var result = position.Y;
                var maxCount = 0;
                var heights = heightToCount.GetKeys();
                for (var i = 0; i < heightToCount.Count; i++)
                {
                    var height = heights[i];
                    var count = heightToCount[height];
                    if (count > maxCount)
                    {
                        result = height;
                        maxCount = count;
                    }
                }

                return result;
            }
            finally
            {
                // The caller's scratch dictionary is cleared even on failure, so it can be reused
                // on the next call.
                heightToCount.Clear();
            }
        }

        public static Xyz GetRoundedCursorPosition(Vector3 planeInPoint)
        {
            var mouseRay = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            new Plane(Vector3.up, planeInPoint).Raycast(mouseRay, out var distanceToPlane);
            return Xyz.Round(mouseRay.GetPoint(distanceToPlane));
        }

        /// <summary>
        /// This shows or hides the hotkey panel entry to match the flag and passes the flag
        /// through, so it can be used directly as a condition.
        /// </summary>
        public static bool IsHotkeyActive(HotkeyPanelItem item, bool active)
        {
            if (item != null)
            {
                item.gameObject.SetActive(active);
            }

            return active;
        }

        public static bool IsHotkeyDown(Hotkey hotkey)
        {
            if (LazyManager<InputManager>.Current.GetKeyDown(hotkey))
            {
                PlayHotkeySound();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Hold stays true on every frame the key is down, so the click sound repeats each frame.
        /// </summary>
        public static bool IsHotkeyHold(Hotkey hotkey)
        {
            if (LazyManager<InputManager>.Current.GetKeyHold(hotkey))
            {
                PlayHotkeySound();

                return true;
            }

            return false;
        }

        public static void PlayHotkeySound()
        {
            Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick.Value);
        }

        /// <summary>
        /// This keeps only the larger horizontal axis and drops y. A tie goes to z. For example,
        /// (3, 1, -5) becomes (0, 0, -5).
        /// </summary>
        public static Vector3 ToDirection4(this Vector3 vector) =>
            Mathf.Abs(vector.x) > Mathf.Abs(vector.z) ? new Vector3(vector.x, 0, 0) : new Vector3(0, 0, vector.z);

        private static Vector3 GetCursorPosition()
        {
            var mouseRay = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            // The plane sits on top of the voxel under the cursor.
            new Plane(Vector3.up, (Vector3)(VoxelRaycaster.GetVoxelPosition(Input.mousePosition) + Xyz.Up)).Raycast(mouseRay, out var distanceToPlane);
            return mouseRay.GetPoint(distanceToPlane);
        }

        private static double GetFlattenPrice(int baseHeight, int height)
        {
            // The cost grows exponentially with the distance d from the original height, as 250^(1
            // + 0.1·d). It is 250 at d = 0 and 62500 at d = 10.
            return Mathf.Pow(250f, 1f + Mathf.Abs(baseHeight - height) * 0.1f);
        }
    }
}

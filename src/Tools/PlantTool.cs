/*
 * Plants vegetation over a rectangle the player drags on the terrain. While hovering it previews
 * the single cell under the cursor. Mouse down fixes the origin, and while the button is held it
 * previews origin to cursor. On release it places a plant on each suitable surface column, charges
 * the total once and clears the origin. The selection is only created in Activate, so Activate
 * must run before OnUpdate or Deactivate.
 */
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class PlantTool : ITool
    {
        private BorderedVoxelSelection _borderedVoxelSelection;
        /// <summary>
        /// Null while not dragging, which puts OnUpdate in hover-preview mode.
        /// </summary>
        private Xyz? _origin;

        public void Activate()
        {
            _borderedVoxelSelection = new BorderedVoxelSelection(true);
        }

        public bool Deactivate(bool soft)
        {
            // A soft deactivation during a drag only cancels the drag and reports that the tool
            // stays active.
            if (soft && _origin.HasValue)
            {
                _origin = null;
                return false;
            }

            _borderedVoxelSelection.Destroy();
            return true;
        }

        public bool OnUpdate()
        {
            var voxelPosition = VoxelRaycaster.GetVoxelPosition(Input.mousePosition);
            if (InputHelper.WorldMouseDown)
            {
                _origin = voxelPosition;
            }

            if (_origin != null)
            {
                // Preview stays on until the frame the mouse is released, and that frame commits
                // the planting.
                Plant(_origin.Value, voxelPosition, !InputHelper.MouseUp);
            }
            else
            {
                Plant(voxelPosition, voxelPosition, true);
            }

            return false;
        }

        /// <summary>
        /// Walks the biome's plants, adding up probabilities, and returns the first plant whose
        /// running sum reaches the random draw in [0,1].
        /// </summary>
        private Building GetPlant(Biome biome, bool withProbability)
        {
            var num = 0f;
            var num2 = Random.value;
            var num3 = 0f;
            var plants = biome.Plants;
            // When forced, the draw is scaled to the total. For probabilities 0.2 and 0.3 and a
            // draw of 0.6, the forced case picks the second plant at 0.3, while the unforced case
            // returns null after reaching only 0.5.
            if (!withProbability)
            {
                for (var i = 0; i < plants.Count; i++)
                {
                    num3 += plants[i].Probability;
                }

                num2 *= num3;
            }

            for (var j = 0; j < plants.Count; j++)
            {
                var plantProbability = plants[j];
                num += plantProbability.Probability;
                if (num2 <= num)
                {
                    return plantProbability.Plant;
                }
            }

            // Null means no plant for this cell, either by chance or because the biome lists none.
            return null;
        }

        private void Plant(Xyz xyz1, Xyz xyz2, bool preview)
        {
            var min = Xyz.Min(xyz1, xyz2);
            var max = Xyz.Max(xyz1, xyz2);
            _borderedVoxelSelection.Clear();
            if (preview)
            {
                _borderedVoxelSelection.SelectRectSurface((Xz) min, (Xz) max, R.Colors.FlattenToolUp.Value);
                return;
            }

            var num = 0d;
            var num2 = 0;
            for (var i = min.X; i <= max.X; i++)
            {
                for (var j = min.Z; j <= max.Z; j++)
                {
                    var height = Manager<WorldManager>.Current.GetHeight(new Xz(i, j));
                    var xyz3 = new Xyz(i, height, j);
                    if (!Manager<WorldManager>.Current.GetVoxel(xyz3).IsLiquid)
                    {
                        var biome = Manager<WorldManager>.Current.GetBiome((Xz) xyz3);
                        // The rectangle's min corner always gets a plant when its biome has one,
                        // so a single click plants. Every other cell plants only by chance.
                        var plant = GetPlant(biome, (Xz) min != (Xz) xyz3);
                        if (!(plant == null))
                        {
                            var rotatedAsset = LazyManager<BuildingManager>.Current.GetRotatedAsset<Building>(plant.AssetId,
                                BuildingRotationHelper.Rotations.Random());
                            // Plants sit one voxel above the top surface voxel, and liquid
                            // surfaces are skipped.
                            var worldPosition = xyz3 + Xyz.Up;
                            // Money is checked against the running total, which is charged once
                            // afterwards.
                            if (CanBuildHelper.CanBuildPlant(worldPosition, rotatedAsset.Size) &&
                                Company.Current.HasEnoughMoney(num + rotatedAsset.Price))
                            {
                                num += rotatedAsset.Price;
                                var building = Object.Instantiate(rotatedAsset);
                                building.transform.parent = Manager<WorldManager>.Current.PlantsParent;
                                building.Build(worldPosition, BuildStrategy.Dust);
                                num2++;
                            }
                        }
                    }
                }
            }

            // Nothing is charged and no sound plays if nothing was placed. The sound is chosen by
            // how many plants were placed.
            if (num > 0.0)
            {
                var worldPosition = (Vector3) xyz2 + new Vector3(0.5f, 2f, 0.5f);
                var sound = num2 > 1 ? R.Audio.TreePlant2.Value : R.Audio.TreePlant.Value;
                ToolHelper.Execute(num, BudgetItem.Buildings, worldPosition, sound, R.Audio.BuildBlocked.Value);
            }

            // Ends the drag so the next update returns to hover preview.
            if (!preview)
            {
                _origin = null;
            }
        }
    }
}

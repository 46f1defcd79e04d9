using System.Collections.Generic;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Tools
{
    /// <summary>
    /// Terraforming drag tool: direction -1 lowers every column of the rectangle by one voxel,
    /// 1 raises it by one, and 0 levels it to the height of the column where the drag started.
    /// Columns stop where buildings stand in the way, and locked regions are left alone. The
    /// rectangle is previewed while dragging and paid for as a whole on release.
    /// </summary>
    public class FlattenTool : ITool
    {
        private readonly int _direction;
        private readonly List<Xyz> _targets = new List<Xyz>();
        private BorderedVoxelSelection _borderedVoxelSelection;
        private Xyz? _origin;

        public FlattenTool(int direction)
        {
            _direction = Mathf.Clamp(direction, -1, 1);
        }

        public void Activate()
        {
            _borderedVoxelSelection = new BorderedVoxelSelection(true);
        }

        /// <summary>
        /// A soft deactivate while dragging only cancels the drag and keeps the tool active.
        /// </summary>
        public bool Deactivate(bool soft)
        {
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

            if (_origin.HasValue)
            {
                Preview(_origin.Value, voxelPosition);
                if (InputHelper.MouseUp)
                {
                    Apply(voxelPosition);
                    _origin = null;
                }
            }
            else
            {
                Preview(voxelPosition, voxelPosition);
            }

            return false;
        }

        private void Apply(Xyz cursor)
        {
            var price = 0.0;
            foreach (var target in _targets)
            {
                var surface = Manager<WorldManager>.Current.GetSurface((Xz)target);
                price += ToolHelper.GetFlattenPrice(surface, target.Y);
            }

            if (price <= 0.0)
            {
                return;
            }

            // The cost popup shows at the cursor end of the drag, two units above the cell.
            var position = (Vector3)cursor + new Vector3(0.5f, 2f, 0.5f);
            if (ToolHelper.Execute(price, BudgetItem.Other, position, R.Audio.Flatten.Value, R.Audio.BuildBlocked.Value))
            {
                foreach (var target in _targets)
                {
                    Manager<WorldManager>.Current.FlattenHeight(target, true);
                }
            }
        }

        private Color GetColor()
        {
            switch (_direction)
            {
                case -1:
                    return R.Colors.FlattenToolDown.Value;
                case 1:
                    return R.Colors.FlattenToolUp.Value;
                default:
                    return R.Colors.FlattenToolNeutral.Value;
            }
        }

        /// <summary>
        /// Marks the rectangle and works out each column's reachable target height.
        /// </summary>
        private void Preview(Xyz from, Xyz to)
        {
            var min = Xyz.Min(from, to);
            var max = Xyz.Max(from, to);
            _borderedVoxelSelection.Clear();
            _borderedVoxelSelection.SelectRectSurface((Xz)min, (Xz)max, GetColor());

            _targets.Clear();
            var levelHeight = Manager<WorldManager>.Current.GetHeight((Xz)from);
            for (var x = min.X; x <= max.X; x++)
            {
                for (var z = min.Z; z <= max.Z; z++)
                {
                    var xz = new Xz(x, z);
                    if (!Manager<RegionManager>.Current.IsUnlocked(xz))
                    {
                        continue;
                    }

                    var surface = Manager<WorldManager>.Current.GetSurface(xz);
                    var targetHeight = _direction == 0 ? levelHeight : surface.Y + _direction;
                    targetHeight = Mathf.Clamp(targetHeight, WorldManager.MinHeight, WorldManager.MaxHeight);
                    targetHeight = FlattenHelper.Clamp(surface, targetHeight);
                    if (targetHeight != surface.Y)
                    {
                        _targets.Add(new Xyz(x, targetHeight, z));
                    }
                }
            }
        }
    }
}

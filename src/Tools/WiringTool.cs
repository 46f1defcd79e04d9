/*
 * Lets the player lay a chain of wooden poles joined by wires. Each frame a ghost pole follows the
 * cursor, limited to the connection radius of the previous pole. A click either builds the ghost
 * or, when the cursor is on an existing pole, wires the chain to that pole. After each build a
 * fresh ghost is created already wired to the last pole, so _currentWire holds the pending preview
 * wire and its Pole2 end is the previous pole. Backspace removes the previous pole and steps the
 * chain back, and Deactivate removes the ghost and the pending wire.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Electricity;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class WiringTool : ITool
    {
        private const string PoleUri = "base/wooden.pole";

        private Pole _anotherPole;

        private BorderedVoxelSelection _borderedVoxelSelection;
        private Pole _building;
        private Wire? _currentWire;

        private VoxelSelection _voxelSelection;

        /// <summary>
        /// The far end of the pending wire; it is null before the first pole is built, which turns
        /// off snapping, the radius checks and Undo.
        /// </summary>
        private Pole PrevPole => _currentWire?.Pole2;

        public void Activate()
        {
            _voxelSelection = new VoxelSelection();
            _borderedVoxelSelection = new BorderedVoxelSelection(true);
            BeginBuild(Manager<AssetLibrary>.Current.Get<Pole>(PoleUri));
        }

        public bool Deactivate(bool soft)
        {
            // The pending wire was never applied, so only its renderer needs removing.
            if (_currentWire != null)
            {
                _currentWire.Value.Renderer.DestroyGameObject();
                _currentWire = null;
            }

            if (_anotherPole != null)
            {
                _anotherPole.SetTint();
                _anotherPole = null;
            }

            _voxelSelection.Destroy();
            _borderedVoxelSelection.Destroy();
            // Removes the ghost if it is still unbuilt; this method returns true in every case.
            ReleaseBuilding();
            return true;
        }

        public bool OnUpdate()
        {
            if (InputManager.Current.GetKeyDown(new Hotkey(KeyCode.Backspace)))
            {
                Undo();
            }

            if (_building == null)
            {
                return false;
            }

            if (InputManager.Current.GetKeyDown(Manager<Settings>.Current.RotateKey))
            {
                Rotate();
            }

            // The snapped cursor position is the ground voxel; the pole stands on the voxel above.
            var position = GetCursorPosition().Above;

            // A blocked click reports missing funds ahead of a blocked spot. Snapping to an
            // existing pole costs nothing, so it needs no funds.
            var hasMoney = Company.Current.Money >= _building.Price;
            var canBuild = CanBuild(position) && (hasMoney || _anotherPole != null);
            // Placement runs after CanBuild, which may have attached the ghost to an existing pole
            // and hidden its mesh.
            PlaceAt(position);
            OnPlaced(_building, canBuild);
            Highlight(canBuild);

            if (!InputHelper.WorldMouseDown)
            {
                return false;
            }

            if (!canBuild)
            {
                // The money hint applies only when no existing pole is under the cursor, since
                // snapping is free.
                ShowBlockedHint(!hasMoney && _anotherPole == null);
                SoundManager.Current.PlayOnce(R.Audio.BuildBlocked.Value);
                return false;
            }

            Build();
            return false;
        }

        private static void SpendMoney(Building building)
        {
            // A zero or negative price charges nothing and shows no hint.
            if (building.Price > 0)
            {
                Company.Current.AddMoney(-building.Price, BudgetItem.Buildings);
                FloatingHint.ShowMoneyHint(-building.Price, building.HintPosition);
            }
        }

        private bool AnotherPoleHasLessConnectionRadius()
        {
            // Reads PrevPole without a null check, so callers test PrevPole first.
            return _anotherPole != null && _anotherPole.ConnectionRadius < PrevPole.ConnectionRadius;
        }

        private void AttachToAnotherPole(Pole anotherPole)
        {
            // The ghost is hidden and the preview wire's Pole1 end moves to the snapped pole, so
            // the wire is drawn ending on it.
            _building.GetComponent<MeshRenderer>().enabled = false;
            if (_currentWire != null)
            {
                // Wire is a value type inside a nullable, so Pole1 is set on a copy that must be
                // stored back for the change to stick.
                var wire = _currentWire.Value;
                wire.Pole1 = anotherPole;
                _currentWire = wire;
                _currentWire?.InvalidateRenderer();
            }

            _anotherPole = anotherPole;
            if (_anotherPole != null)
            {
                _anotherPole.SetTint(GameColors.GetBuildTintColor(isValid: true));
            }
        }

        private Pole BeginBuild(Pole prefab)
        {
            _building = Object.Instantiate(prefab);
            return _building;
        }

        private void Build()
        {
            if (_anotherPole == null)
            {
                // Free spot: the ghost itself becomes the new pole, is charged for, and is then
                // replaced by a new ghost in OnBuilt.
                _building.Build(_building.Position);
                var building = ReleaseBuilding();
                building.Company = Company.Current;
                SpendMoney(building);
                SoundManager.Current.PlayOnce(building.BuildSound);
                _voxelSelection.Clear();
                _borderedVoxelSelection.Clear();
                OnBuilt(building);
            }
            else
            {
                ConnectToAnotherPole();
            }
        }

        private bool CanBuild(Xyz position)
        {
            var pole = BuildingHelper.GetBuilding<Pole>(position);
            UpdateGhostConnection(pole);
            // A snapped pole with a smaller radius than the previous pole must itself reach the
            // previous pole; e.g. radii 8 and 5 with the poles 6 apart is rejected, because 6
            // exceeds 5.
            if (PrevPole != null && AnotherPoleHasLessConnectionRadius() && Xyz.Distance(PrevPole.Position, _anotherPole.Position) > _anotherPole.ConnectionRadius)
            {
                return false;
            }

            // Snapping onto an existing pole skips the ground check, because nothing new is
            // placed.
            return _anotherPole != null || CanBuildHelper.CanBuild(position, _building.Size, null, false);
        }

        private void ConnectToAnotherPole()
        {
            if (_currentWire != null)
            {
                // If the snapped pole already holds this wire, applying it again would add it
                // twice, so the preview is discarded instead.
                if (_anotherPole._wires.Contains(_currentWire.Value))
                {
                    _currentWire?.Renderer.DestroyGameObject();
                }
                else
                {
                    _currentWire?.Apply();
                    _anotherPole.UpdateAnglesAndWires(isAdded: true);
                }
            }

            // The snapped pole becomes the new previous pole, and detaching restores the ghost's
            // mesh, the pole's tint and the wire's Pole1 end.
            _currentWire = _building.ConnectTo(_anotherPole);
            DetachFromAnotherPole();
        }

        private void DetachFromAnotherPole()
        {
            if (_currentWire != null)
            {
                var wire = _currentWire.Value;
                wire.Pole1 = _building;
                _currentWire = wire;
                _currentWire?.InvalidateRenderer();
            }

            _building.GetComponent<MeshRenderer>().enabled = true;
            if (_anotherPole != null)
            {
                _anotherPole.SetTint();
            }

            _anotherPole = null;
        }

        private int GetConnectionRadius()
        {
            // A wire can only be as long as the shorter reach of its two poles.
            return Mathf.Min(_building.ConnectionRadius, PrevPole.ConnectionRadius);
        }

        private Xyz GetCursorPosition()
        {
            var position = VoxelRaycaster.GetVoxelPosition(Input.mousePosition);
            // Shift pins the cursor to whichever axis line through the previous pole it is nearer;
            // e.g. previous pole at x 10, z 10 and cursor at x 12, z 20 give dx 2 and dz 10, so X
            // is pinned to 10 and the cursor moves to x 10, z 20.
            if (InputHelper.Shift && PrevPole != null)
            {
                var dx = System.Math.Abs(PrevPole.Position.X - position.X);
                var dz = System.Math.Abs(PrevPole.Position.Z - position.Z);

                if (dx < dz)
                {
                    position = position.WithX(PrevPole.Position.X);
                }
                else
                {
                    position = position.WithZ(PrevPole.Position.Z);
                }
            }

            if (PrevPole != null)
            {
                // Finds the column inside the reach circle nearest the cursor. Every candidate
                // shares one height, so horizontal distance decides: a cursor inside the circle
                // keeps its own column, one outside is pulled to the nearest rim column, and ties
                // go to the first one found.
                var closestXz = (Xz)position;
                var minDistance = float.PositiveInfinity;
                var y = (int)PrevPole.Origin.y;
                var area = new CircleArea(PrevPole.Origin, GetConnectionRadius());
                for (var x = area.MinX; x <= area.MaxX; ++x)
                {
                    for (var z = area.MinZ; z <= area.MaxZ; ++z)
                    {
                        var testXz = new Xz(x, z);
                        if (area.Contains(testXz))
                        {
                            var distance = Vector3.Distance(new Xyz(x, y, z).Origin, position.Origin);
                            if (distance < minDistance)
                            {
                                closestXz = testXz;
                                minDistance = distance;
                            }
                        }
                    }
                }

                // The pole goes on the ground surface of the chosen column, not at the raycast
                // height.
                position = Manager<WorldManager>.Current.GetSurface(closestXz);
            }

            return position;
        }

        private void Highlight(bool allowed)
        {
            // The selections are rebuilt from scratch on every frame.
            _voxelSelection.Clear();
            _borderedVoxelSelection.Clear();
            if (allowed)
            {
                HighlightAllowed();
            }
            else
            {
                HighlightBlocked();
            }

            _blockingBuildings.Clear();
            _blockedVoxels.Clear();
            // Draws the snapped pole's smaller radius in white, showing the limit that CanBuild
            // enforces.
            if (PrevPole != null && AnotherPoleHasLessConnectionRadius())
            {
                _voxelSelection.SelectCircleSurface(_anotherPole.Origin, _anotherPole.ConnectionRadius, Color.white, 0.4f, 0);
            }
        }

        private void HighlightAllowed()
        {
            var radius = (_building as IBuilderToolHighlightRadiusProvider)?.GetBuilderToolHighlightRadius();
            // A pole without the provider yields a null radius, which compares false here, so the
            // footprint is outlined instead.
            if (radius > 0)
            {
                _borderedVoxelSelection.SelectSquareSurface(_building.Origin, radius.Value, GameColors.BuildAllowedSelectionColor);
            }
            else
            {
                _voxelSelection.SelectArea(_building.Position, _building.Size.WithY(0), GameColors.BuildAllowedSelectionColor);
            }
        }

        private void HighlightBlocked()
        {
            if (_blockingBuildings.Count == 0)
            {
                HighlightBlockedVoxels();
            }
            else
            {
                HighlightBlockingBuildings();
            }
        }

        private void HighlightBlockedVoxels()
        {
            // Covers the half-open footprint from Position up to Position plus Size on X and Z.
            var max = _building.Position + _building.Size;
            for (var x = _building.Position.X; x < max.X; ++x)
            {
                for (var z = _building.Position.Z; z < max.Z; ++z)
                {
                    _voxelSelection.SelectSurfaceVoxel(new Xz(x, z), GameColors.BuildBlockedSelectionColor, 1);
                }
            }
        }

        private void HighlightBlockingBuildings()
        {
            _voxelSelection.SelectArea(_building.Position, _building.Size.WithY(0), GameColors.BuildBlockedSelectionColor);
        }

        private void OnBuilt(Pole pole)
        {
            _currentWire?.Apply();
            // The old pending wire now links the just-built pole to the one before it and is
            // applied first; the new ghost's wire then ends at the built pole, which PrevPole
            // returns from now on.
            _currentWire = BeginBuild(Manager<AssetLibrary>.Current.Get<Pole>(PoleUri)).ConnectTo(pole);
            PrevPole?.UpdateAnglesAndWires(true);
        }

        private void OnPlaced(Pole building, bool canBuild)
        {
            _currentWire?.InvalidateRenderer();
        }

        private void PlaceAt(Xyz position)
        {
            var transform = _building.transform;
            // A transform still at the world origin marks a fresh ghost, which snaps into place
            // without animation.
            if (transform.position == Vector3.zero)
            {
                _building.Place(position);
            }
            else
            {
                _building.Place(position, false);
                // Otherwise the ghost eases 30% of the way per frame toward a target raised by 0.2
                // and bobbing by up to 0.1.
                var target = _building.GetTransformPosition(position) + new Vector3(0, 0.2f + (Mathf.Sin(Time.unscaledTime) * 0.1f), 0);
                transform.position = Vector3.Lerp(transform.position, target, 0.3f);

                var vel = transform.position.WithY(0f, true) - target.WithY(0f, true);
                var fromRotation = transform.localRotation.eulerAngles.y;
                var toRotation = _building.Rotation.ToDegrees();
                // Keeps the yaw turning forward across the 360 wrap; e.g. from 270 to 0 gives dir
                // 270 and a target of 360, so the lerp moves from 270 toward 360 rather than back
                // through 180.
                if (fromRotation - toRotation > 1f)
                {
                    var dir = (int)fromRotation / 90 * 90;
                    toRotation = dir + (360 - (dir - toRotation));
                }

                // Tilts the ghost against its horizontal lag, reaching 20 degrees once the lag is
                // 5 units.
                var localRot = Quaternion.AngleAxis(Mathf.InverseLerp(0, 5, vel.magnitude) * 20, Vector3.Cross(vel, Vector3.up));
                transform.localRotation = Quaternion.Euler(localRot.eulerAngles.x, Mathf.Lerp(fromRotation, toRotation, 0.5f), localRot.eulerAngles.z);
            }
        }

        private Pole ReleaseBuilding()
        {
            // The field is cleared in both cases; a built pole is kept and returned to the caller,
            // while an unbuilt ghost is removed.
            var building = _building;
            if (_building != null)
            {
                _building = null;
                if (!building.IsBuilt && building != null)
                {
                    building.Remove();
                }
            }

            return building;
        }

        private void Rotate()
        {
            _building.Rotate(BuildingRotation.Rotate90, false);
        }

        private void ShowBlockedHint(bool noMoney)
        {
            if (noMoney)
            {
                FloatingHint.ShowNotEnoughMoneyHint(_building.HintPosition);
            }
            else
            {
                ShowBuildBlockedHint();
            }
        }

        private void ShowBuildBlockedHint()
        {
            FloatingHint.ShowNegativeHint("Can't build here", _building.HintPosition);
        }

        private void Undo()
        {
            if (PrevPole != null)
            {
                // Only the removed pole's first wire is followed back to find the new end of the
                // chain.
                Pole otherPole = null;
                if (PrevPole._wires.Count > 0)
                {
                    var wire = PrevPole._wires[0];
                    otherPole = wire.GetOtherPole(PrevPole);
                }

                PrevPole.Remove();
                _currentWire?.Renderer.DestroyGameObject();

                if (otherPole != null)
                {
                    // The ghost is rewired to that pole, which becomes PrevPole; with no wire left
                    // the chain is empty and snapping stops.
                    _currentWire = _building.ConnectTo(otherPole);
                }
                else
                {
                    _currentWire = null;
                }
            }
        }

        private void UpdateGhostConnection(Pole anotherPole)
        {
            // Leaving the attached pole, or moving onto a different one, detaches first, so at
            // most one pole is attached at a time.
            if (_anotherPole != null && _anotherPole != anotherPole)
            {
                DetachFromAnotherPole();
            }

            // The previous pole is never attached, so the wire can't loop back onto its own end.
            if (_anotherPole == null && anotherPole != null && anotherPole != PrevPole)
            {
                AttachToAnotherPole(anotherPole);
            }
        }

        private readonly List<Xyz> _blockedVoxels = new List<Xyz>();
        private readonly List<Building> _blockingBuildings = new List<Building>();
    }
}

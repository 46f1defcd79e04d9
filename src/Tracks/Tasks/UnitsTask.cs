/*
 * Works out which of a vehicle's units a station subtask acts on. Available units are the
 * vehicle's units that have storages. Target units are all of them when _targetUnitIndexes is
 * null, or otherwise the ones picked by index into the available list. Both lists are cached
 * behind dirty flags and rebuilt on the next Get call; only MarkTargetUnitsDirty marks the
 * available list stale. On start, the task also builds a warning when the station's fine for the
 * last unit reaches 2x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public abstract class UnitsTask : SubTask
    {
        /// <summary>
        /// Null indexes stand for every available unit.
        /// </summary>
        public bool TargetAllUnits => _targetUnitIndexes == null;
        public override string Warning => _warning;

        List<int> _targetUnitIndexes;
        string _warning;

        /// <summary>
        /// Rebuilt caches; the Get methods hand out immutable copies.
        /// </summary>
        private readonly List<VehicleUnit> _availableUnits = new List<VehicleUnit>();
        private readonly UniqueList<VehicleUnit> _targetUnits = new UniqueList<VehicleUnit>();

        bool _availableUnitsDirty = true;
        bool _targetUnitsDirty = true;

        protected UnitsTask(VehicleStationTask parentTask) : base(parentTask)
        {
        }

        public ImmutableList<VehicleUnit> GetAvailableUnits()
        {
            // Rebuilds _availableUnits first if it is marked dirty.
            InvalidateAvailableUnits();
            return _availableUnits.ToImmutableList();
        }

        public ImmutableUniqueList<VehicleUnit> GetTargetUnits()
        {
            // Rebuilding target units reads the available units too, so both caches are refreshed
            // here when dirty.
            InvalidateTargetUnits();
            return _targetUnits.ToImmutableUniqueList();
        }

        public void SetTargetUnitIndexes(List<int> unitIndexes)
        {
            // Copies the list so later changes by the caller have no effect here; null selects all
            // units. A started task is stopped when the selection changes.
            _targetUnitIndexes = unitIndexes?.ToList();
            _targetUnitsDirty = true;

            if (IsStarted)
            {
                Stop();
            }
        }

        internal List<int> GetTargetUnitIndexesCopy()
        {
            return _targetUnitIndexes?.ToList();
        }

        /// <summary>
        /// Both flags are set because the target units are picked from the available list.
        /// </summary>
        internal void MarkTargetUnitsDirty()
        {
            _targetUnitsDirty = true;
            _availableUnitsDirty = true;
        }

        internal override int GetVersion()
        {
            // A null selection leaves the hash empty. Otherwise the count is added before the
            // indexes.
            var hashCode = new HashCode();
            if (_targetUnitIndexes != null)
            {
                hashCode.Add(_targetUnitIndexes.Count);
                foreach (int index in _targetUnitIndexes)
                {
                    hashCode.Add(index);
                }
            }
            
            return hashCode.ToHashCode();
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            // A count of 0 leaves _targetUnitIndexes as it is, null for a new task. So an empty
            // list saved by Write reads back as all units.
            int count = reader.ReadInt();
            if (count > 0)
            {
                _targetUnitIndexes = new List<int>();
                for (int i = 0; i < count; i++)
                {
                    _targetUnitIndexes.Add(reader.ReadInt());
                }
            }
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            if (_targetUnitIndexes != null)
            {
                // Read expects a count followed by that many ints.
                writer.WriteIntArray(_targetUnitIndexes);
            }
            else
            {
                writer.WriteInt(0);
            }
        }
        
        protected override void CopyFrom(SubTask original)
        {
            base.CopyFrom(original);
            var task = (UnitsTask) original;
            // Takes its own copy so the clone and the original never share the list.
            _targetUnitIndexes = task._targetUnitIndexes == null ? null : new List<int>(task._targetUnitIndexes);
        }

        protected virtual string GetWarningFormatString()
        {
            return S.StationOperationFineWarning;
        }

        protected override void OnStart()
        {
            base.OnStart();
            var station = ParentTask.Destination.Location.VehicleStation;
            var units = Vehicle.Units;
            // The fine is taken at the offset of the last unit, the one furthest along the
            // vehicle.
            float fineMultiplier = station.GetOperationFineMultiplier(units[units.Count - 1].Offset);
            // Example: a multiplier of 2.6 rounds to 3 and is inserted as "<b>3x</b>". Below 2
            // there is no warning.
            if (fineMultiplier >= 2)
            {
                string multiplierString =
                    string.Format("<b>{0}x</b>", Mathf.RoundToInt(fineMultiplier));
                _warning = string.Format(GetWarningFormatString(), multiplierString);
            }
            else
            {
                _warning = null;
            }
        }

        void InvalidateAvailableUnits()
        {
            if (!_availableUnitsDirty)
            {
                return;
            }

            _availableUnitsDirty = false;
            _availableUnits.Clear();
            var units = Vehicle.Units;
            for (int i = 0; i < units.Count; i++)
            {
                VehicleUnit unit = units[i];
                if (unit.HasStorages())
                {
                    _availableUnits.Add(unit);
                }
            }
        }

        void InvalidateTargetUnits()
        {
            if (!_targetUnitsDirty)
            {
                return;
            }

            _targetUnitsDirty = false;
            _targetUnits.Clear();
            // Goes through GetAvailableUnits so the available cache is current before indexing
            // into it.
            var availableUnits = GetAvailableUnits();
            if (_targetUnitIndexes != null)
            {
                for (int i = 0; i < _targetUnitIndexes.Count; i++)
                {
                    int unitIndex = _targetUnitIndexes[i];
                    // Indexes past the end are removed from the stored selection itself, e.g. [0,
                    // 3] with two available units becomes [0]. The index i steps back so the entry
                    // that shifts into place is not skipped.
                    if (unitIndex >= availableUnits.Count)
                    {
                        _targetUnitIndexes.RemoveAt(i);
                        i--;
                        continue;
                    }

                    _targetUnits.Add(availableUnits[unitIndex]);
                }
            }
            else
            {
                for (int i = 0; i < availableUnits.Count; i++)
                {
                    _targetUnits.Add(availableUnits[i]);
                }
            }
        }
    }
}

/*
 * A root task that, once its base Run has finished, registers the vehicle at the station location
 * and then runs an ordered list of load, unload, refit and wait subtasks one at a time. Each frame
 * UpdateSubTasks stops a finished current subtask and advances _subTaskIndex. It then makes the
 * subtask at that index current and starts it. The Run coroutine ends once the index reaches the
 * list end. The add, remove and skip methods keep _subTaskIndex in step with CurrentSubTask, and
 * each real change of the current subtask marks the storage network dirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public class VehicleStationTask : RootTask
    {
        #region Constructors

        public VehicleStationTask(Vehicle vehicle)
            : base(vehicle)
        {
        }

        #endregion

        #region Properties (incl. getters/setters)

        public VehicleStationTaskBehavior Behavior { get; set; }

        public SubTask CurrentSubTask
        {
            get => _currentSubTask;
            private set
            {
                if (_currentSubTask != value)
                {
                    _currentSubTask = value;
                    StorageNetworkManager.Current.MarkDirty();
                }
            }
        }

        /// <summary>
        /// A cast of the base destination. It throws if the base holds a destination of another
        /// type.
        /// </summary>
        public new VehicleStationDestination Destination => (VehicleStationDestination)base.Destination;

        #endregion

        #region Public methods

        /// <summary>
        /// Rejects subtasks of another vehicle and duplicates. Inserting at or before the running
        /// index shifts the index so it keeps pointing at the current subtask. For example, index 2
        /// with an insert at 1 becomes 3. Without a current subtask the index is left alone.
        /// </summary>
        public void AddSubTask(SubTask task, int? insertIndex = null)
        {
            task.ThrowIfTaskFromAnotherVehicle(Vehicle);
            if (_subTasks.Contains(task))
            {
                throw new InvalidOperationException();
            }

            if (insertIndex != null)
            {
                _subTasks.Insert(insertIndex.Value, task);
                if (CurrentSubTask != null && insertIndex.Value <= _subTaskIndex)
                {
                    _subTaskIndex++;
                }
            }
            else
            {
                _subTasks.Add(task);
            }
        }

        public new void SetDestination(VehicleStationDestination destination, bool notifyRoute = true)
        {
            base.SetDestination(destination, notifyRoute);
        }

        public ImmutableList<SubTask> GetSubTasks()
        {
            return _subTasks.ToImmutableList();
        }

        /// <summary>
        /// Reorders the list without touching _subTaskIndex. UpdateSubTasks then runs whatever sits
        /// at the index, switching the current subtask when it differs.
        /// </summary>
        public void MoveSubTask(int oldIndex, int newIndex)
        {
            var task = _subTasks[oldIndex];
            _subTasks.RemoveAt(oldIndex);
            _subTasks.Insert(newIndex, task);
        }

        public void RemoveSubTask(SubTask task)
        {
            task.ThrowIfTaskFromAnotherVehicle(Vehicle);

            // The restore target must be found before removal, because it depends on the removed
            // subtask's position.
            var subTaskToRestoreIndex = GetSubTaskToRestoreIndex(task);

            if (!_subTasks.Remove(task))
            {
                throw new InvalidOperationException();
            }

            task.OnRemove();

            // The index is set to the restore target's new position, or to the list end when there
            // is none, or to 0 when no subtask is current. For example, with [A, B, C] and B
            // current at 1, removing A gives index 0 and removing B gives index 1, now pointing at
            // C.
            _subTaskIndex = CurrentSubTask != null
                ? subTaskToRestoreIndex != null
                    ? _subTasks.IndexOf(subTaskToRestoreIndex)
                    : _subTasks.Count
                : 0;

            SubTask GetSubTaskToRestoreIndex(SubTask taskToRemove)
            {
                if (taskToRemove == CurrentSubTask)
                {
                    // Removing the current subtask moves on to the next one, unless it was last.
                    return _subTasks.IndexOf(taskToRemove) != _subTasks.Count - 1
                        ? _subTasks[GetNextSubTaskIndex()]
                        : null;
                }

                return CurrentSubTask;
            }
        }

        /// <summary>
        /// The current subtask is not cancelled here. UpdateSubTasks cancels it when it switches to
        /// the next one. If the index passes the last subtask, Run's loop ends.
        /// </summary>
        public void SkipSubTask()
        {
            if (_subTasks.Count == 0)
            {
                return;
            }

            _subTaskIndex = GetNextSubTaskIndex();
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// HashCode is order-sensitive, so reordering the subtasks also changes the version.
        /// </summary>
        internal override int GetVersion()
        {
            var value = new HashCode();
            value.Add(base.GetVersion());
            value.Add((byte)Behavior);
            foreach (var task in _subTasks)
            {
                value.Add(task.GetVersion());
            }

            return value.ToHashCode();
        }

        /// <summary>
        /// Cancels the running subtask before notifying every subtask of removal.
        /// </summary>
        protected internal override void OnRemove()
        {
            TryCancelCurrentSubTask();
            foreach (var task in _subTasks)
            {
                task.OnRemove();
            }

            base.OnRemove();
        }

        /// <summary>
        /// The read order must mirror Write: base, destination, behavior byte, index, then
        /// subtasks. CurrentSubTask is not stored and is picked again by UpdateSubTasks from the
        /// index.
        /// </summary>
        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            SetDestination(new VehicleStationDestination(reader), notifyRoute: false);
            Behavior = (VehicleStationTaskBehavior)reader.ReadByte();
            _subTaskIndex = reader.ReadInt();
            ReadSubTasks(reader);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            Destination.Write(writer);
            writer.WriteByte((byte)Behavior);
            writer.WriteInt(_subTaskIndex);
            WriteSubTasks(writer);
        }

        /// <summary>
        /// Each subtask is cloned for this task and appended in order. The index and current
        /// subtask start fresh.
        /// </summary>
        protected override void CopyFrom(RootTask original)
        {
            base.CopyFrom(original);
            var task = (VehicleStationTask)original;
            Behavior = task.Behavior;
            var subTasks = task.GetSubTasks();
            for (var i = 0; i < subTasks.Count; i++)
            {
                AddSubTask(subTasks[i].Clone(this), insertIndex: null);
            }
        }

        protected override bool GetNonStop()
        {
            return Behavior == VehicleStationTaskBehavior.NonStop;
        }

        protected override void OnCompleted()
        {
            base.OnCompleted();
            Destination.Location.OnVehicleStationTaskCompleted();
        }

        /// <summary>
        /// Resetting the index to 0 means a restarted task runs its subtasks from the first one.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (_registered)
            {
                Destination.Location.UnregisterVehicle(Vehicle);
                _registered = false;
            }

            TryCancelCurrentSubTask();
            _subTaskIndex = 0;
        }

        protected override IEnumerator Run()
        {
            yield return base.Run();
            Destination.Location.RegisterVehicle(Vehicle);
            _registered = true;

            // One UpdateSubTasks step per frame until the index passes the last subtask.
            while (_subTaskIndex < _subTasks.Count)
            {
                UpdateSubTasks();
                yield return null;
            }
        }

        #endregion

        #region Others

        /// <summary>
        /// Maps a subtask to the type tag written before its data. Any other subtask type throws.
        /// </summary>
        private static SubTaskTypeSurrogate GetSubTaskTypeSurrogate(SubTask task)
        {
            switch (task)
            {
                case LoadTask _:
                    return SubTaskTypeSurrogate.Load;
                case UnloadTask _:
                    return SubTaskTypeSurrogate.Unload;
                case RefitTask _:
                    return SubTaskTypeSurrogate.Refit;
                case WaitTask _:
                    return SubTaskTypeSurrogate.Wait;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private SubTask CreateSubTask(SubTaskTypeSurrogate taskTypeSurrogate)
        {
            switch (taskTypeSurrogate)
            {
                case SubTaskTypeSurrogate.Load:
                    return new LoadTask(this);
                case SubTaskTypeSurrogate.Unload:
                    return new UnloadTask(this);
                case SubTaskTypeSurrogate.Refit:
                    return new RefitTask(this);
                case SubTaskTypeSurrogate.Wait:
                    return new WaitTask(this);
                default:
                    throw new ArgumentException("Can't create a subtask from the provided surrogate.");
            }
        }

        private int GetNextSubTaskIndex()
        {
            return _subTaskIndex + 1;
        }

        /// <summary>
        /// Reads a count, then for each subtask a type byte followed by that subtask's own data.
        /// </summary>
        private void ReadSubTasks(StateBinaryReader reader)
        {
            var subTaskCount = reader.ReadInt();
            for (var i = 0; i < subTaskCount; i++)
            {
                var taskTypeSurrogate = (SubTaskTypeSurrogate)reader.ReadByte();
                var task = CreateSubTask(taskTypeSurrogate);
                task.Read(reader);
                _subTasks.Add(task);
            }
        }

        private void SetCurrentSubTask(SubTask newTask)
        {
            TryCancelCurrentSubTask();
            CurrentSubTask = newTask;
        }

        private void TryCancelCurrentSubTask()
        {
            if (CurrentSubTask != null)
            {
                CurrentSubTask.Cancel();
                CurrentSubTask = null;
            }
        }

        /// <summary>
        /// A finished subtask is stopped and the index advances to the next one.
        /// </summary>
        private void TryCleanupCompletedSubTask()
        {
            if (CurrentSubTask != null && CurrentSubTask.IsCompleted)
            {
                CurrentSubTask.Stop();
                _subTaskIndex++;
                CurrentSubTask = null;
            }
        }

        private void TryStartCurrentSubTask()
        {
            if (CurrentSubTask != null && !CurrentSubTask.IsStarted)
            {
                CurrentSubTask.Start();
            }
        }

        private void UpdateSubTasks()
        {
            TryCleanupCompletedSubTask();
            // Past the end, nothing else starts.
            if (_subTaskIndex >= _subTasks.Count)
            {
                return;
            }

            // A differing subtask at the index replaces the current one, and SetCurrentSubTask
            // cancels the old one first.
            var newTask = _subTasks[_subTaskIndex];
            if (newTask != CurrentSubTask)
            {
                SetCurrentSubTask(newTask);
            }

            TryStartCurrentSubTask();
        }

        private void WriteSubTasks(StateBinaryWriter writer)
        {
            var subTaskCount = _subTasks.Count;
            writer.WriteInt(subTaskCount);
            foreach (var t in _subTasks)
            {
                writer.WriteByte((byte)GetSubTaskTypeSurrogate(t));
                t.Write(writer);
            }
        }

        #endregion

        #region Fields

        private SubTask _currentSubTask;
        private bool _registered;
        private int _subTaskIndex;
        /// <summary>
        /// Subtasks in execution order. _subTaskIndex points into this list.
        /// </summary>
        private readonly List<SubTask> _subTasks = new List<SubTask>();

        #endregion

        /// <summary>
        /// These values are stored as bytes in saved state. Renumbering them would read existing
        /// data as the wrong subtask type.
        /// </summary>
        private enum SubTaskTypeSurrogate
        {
            Load = 1,
            Unload = 2,
            Refit = 3,
            Wait = 4
        }
    }
}

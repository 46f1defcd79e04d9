/*
 * Keeps a vehicle's ordered list of root tasks, an index to the root task it expects to run, and
 * an optional override task that takes priority over the list. Each UpdateTasks call stops a
 * completed task and advances the index, picks the override or the expected root task as
 * CurrentTask, then asks the vehicle to update its path and starts the task. The index moves
 * either in a cycle or back and forth, and it can pass over tasks marked as skippable. Adding and
 * removing tasks rewrite TaskIndex so the same expected task stays selected where possible. Read
 * and Write persist the state in a fixed field order, with byte codes for task types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Tracks
{
    [SchemaVersion(2)]
    public class VehicleSchedule
    {
        private readonly List<RootTask> _tasks = new List<RootTask>();

        /// <summary>
        /// Holds either the override task or one of the root tasks. It is null between tasks until
        /// UpdateTasks picks the next one.
        /// </summary>
        public VehicleTask CurrentTask { get; private set; }

        public bool IsEmpty => _tasks.Count == 0 && OverrideTask == null;

        public OverrideTask OverrideTask { get; private set; }

        /// <summary>
        /// Index of the expected root task in _tasks. This is not always the running task, because
        /// an override task can run in its place.
        /// </summary>
        public int TaskIndex { get; private set; }

        public VehicleScheduleTraverseOrder TraverseOrder { get; set; }

        /// <summary>
        /// Direction flag for BackAndForth order: true while stepping from the end back toward
        /// index 0.
        /// </summary>
        public bool TraverseOrderInversed { get; private set; }

        public Vehicle Vehicle { get; }

        public VehicleSchedule(Vehicle vehicle)
        {
            Vehicle = vehicle;
        }

        /// <summary>
        /// Inserts the task at insertIndex, or appends it when insertIndex is null, then calls
        /// OnAdd. A null task, a task of another vehicle, or a task already in the list is rejected
        /// with an exception.
        /// </summary>
        public void AddTask(RootTask task, int? insertIndex)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }
            task.ThrowIfTaskFromAnotherVehicle(Vehicle);
            if (_tasks.Contains(task))
            {
                throw new InvalidOperationException();
            }
            if (insertIndex.HasValue)
            {
                _tasks.Insert(insertIndex.Value, task);
                // Shifts TaskIndex so it still points at the same task. With TaskIndex 2 and an
                // insert at 1, that task moves to 3 and TaskIndex becomes 3. When the list held
                // nothing before, there is nothing to keep, so the index stays where it was.
                if (_tasks.Count > 1 && TaskIndex >= insertIndex.Value)
                {
                    TaskIndex++;
                }
            }
            else
            {
                _tasks.Add(task);
            }
            task.OnAdd();
        }

        public void Clean()
        {
            // Iterates over a snapshot copy, because RemoveTask changes _tasks during the loop.
            // Each task gets OnRemove, and once the last one is gone TaskIndex ends at 0.
            foreach (RootTask item in _tasks.ToList())
            {
                RemoveTask(item);
            }
            TraverseOrder = VehicleScheduleTraverseOrder.Default;
        }

        /// <summary>
        /// Clones each task for this vehicle and appends it; this is only allowed on an empty
        /// schedule. TaskIndex is left as it is, and CopyTaskIndexFrom sets it separately.
        /// </summary>
        public void CopyFrom(IEnumerable<RootTask> tasks, VehicleScheduleTraverseOrder traverseOrder)
        {
            if (_tasks.Count > 0)
            {
                throw new InvalidOperationException("Trying to clone tasks to vehicle that already has some.");
            }
            foreach (RootTask task in tasks)
            {
                AddTask(task.Clone(Vehicle), null);
            }
            TraverseOrder = traverseOrder;
        }

        public void CopyTaskIndexFrom(int taskIndex)
        {
            TaskIndex = taskIndex;
        }

        public RootTask GetExpectedTask()
        {
            // Returns null when TaskIndex is at or past the end, which includes the empty
            // schedule.
            if (_tasks.Count <= TaskIndex)
            {
                return null;
            }
            return _tasks[TaskIndex];
        }

        /// <summary>
        /// Looks ahead at the task the schedule would move to next, skipping included, without
        /// changing TaskIndex or the direction flag.
        /// </summary>
        public VehicleTask GetNextTask()
        {
            if (_tasks.Count == 0)
            {
                return null;
            }
            return _tasks[GetNextTaskIndex(out bool _)];
        }

        /// <summary>
        /// Takes one step from taskIndex and updates the direction flag through the ref argument.
        /// With skipTasks set, it keeps stepping while the landed-on task has CanBeSkipped set.
        /// </summary>
        public int GetNextTaskIndex(int taskIndex, ref bool traverseOrderInversed, bool skipTasks = false)
        {
            taskIndex = GetNextTaskIndexOnly(taskIndex, ref traverseOrderInversed);
            if (skipTasks && _tasks.Count > 1)
            {
                // Gives the length of one full cycle, which bounds the skipping. With 3 tasks,
                // BackAndForth gives 4 (0,1,2,1) and the other order gives 3. One step plus at
                // most num-1 more means that if every task can be skipped, the index comes back to
                // where it started.
                int num = TraverseOrder == VehicleScheduleTraverseOrder.BackAndForth ? _tasks.Count * 2 - 2 : _tasks.Count;
                for (int i = 0; i < num - 1; i++)
                {
                    if (!_tasks[taskIndex].CanBeSkipped)
                    {
                        break;
                    }
                    taskIndex = GetNextTaskIndexOnly(taskIndex, ref traverseOrderInversed);
                }
            }
            return taskIndex;
        }

        /// <summary>
        /// Folds the traverse order and each task's version into one hash, in list order. Changing
        /// the order, reordering tasks or changing a task's version usually gives a different
        /// number.
        /// </summary>
        public int GetScheduleVersion()
        {
            int num = 0;
            num = num * -1521134295 + TraverseOrder.GetHashCode();
            foreach (RootTask task in _tasks)
            {
                num = num * -1521134295 + task.GetVersion();
            }
            return num;
        }

        public ImmutableList<RootTask> GetTasks()
        {
            return new ImmutableList<RootTask>(_tasks);
        }

        public void MoveTask(int oldIndex, int newIndex)
        {
            RootTask item = _tasks[oldIndex];
            _tasks.RemoveAt(oldIndex);
            _tasks.Insert(newIndex, item);
        }

        public void PushOverrideTask(OverrideTask task)
        {
            PushOverrideTask(task, HornMode.Global);
        }

        /// <summary>
        /// Makes the override current at once and enables the vehicle with the given horn mode. A
        /// started current task is stopped rather than cancelled. Wrecked vehicles are refused.
        /// </summary>
        public void PushOverrideTask(OverrideTask task, HornMode hornMode)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }
            task.ThrowIfTaskFromAnotherVehicle(Vehicle);
            if (Vehicle.IsWrecked)
            {
                throw new InvalidOperationException("Can't push override tasks to wrecked vehicles.");
            }
            OverrideTask = task;
            if (CurrentTask != null && CurrentTask.IsStarted)
            {
                CurrentTask.Stop();
            }
            CurrentTask = OverrideTask;
            Vehicle.SetIsEnabled(true, hornMode);
        }

        public void RemoveOverrideTask()
        {
            // Clears the property first, then calls OnRemove on the task that was removed.
            // CurrentTask is not touched here.
            OverrideTask overrideTask = OverrideTask;
            OverrideTask = null;
            overrideTask.OnRemove();
        }

        /// <summary>
        /// Picks the task that should stay expected before removing, because removal shifts
        /// indices. TaskIndex is then set to that task's new position, or to 0 when there is none.
        /// Example: with A,B,C and TaskIndex 1 (B), removing B picks C, and TaskIndex becomes 1,
        /// which is C's new position.
        /// </summary>
        public void RemoveTask(RootTask task)
        {
            task.ThrowIfTaskFromAnotherVehicle(Vehicle);
            RootTask taskToRestoreIndex = GetTaskToRestoreIndex(task);
            if (!_tasks.Remove(task))
            {
                throw new InvalidOperationException();
            }
            task.OnRemove();
            TaskIndex = Mathf.Max(_tasks.IndexOf(taskToRestoreIndex), 0);
        }

        public void SkipTask()
        {
            if (_tasks.Count == 0)
            {
                return;
            }
            RootTask expectedTask = GetExpectedTask();
            // If the running task is the expected root task, the index advances and the next
            // UpdateTasks switches to the new task. Otherwise, if the expected task is a station
            // task, only its current sub-task is skipped.
            if (CurrentTask == expectedTask)
            {
                GoToNextTaskIndex();
            }
            else if (expectedTask is VehicleStationTask vehicleStationTask)
            {
                vehicleStationTask.SkipSubTask();
            }
        }

        /// <summary>
        /// Reads a count, then for each task a type byte. Data older than schema 2 has no type byte
        /// and uses type 1 (VehicleStation). Each task is created for the vehicle and reads its own
        /// fields.
        /// </summary>
        internal static void ReadTasks(StateBinaryReader reader, Vehicle vehicle, List<RootTask> tasks)
        {
            int num = reader.ReadInt();
            for (int i = 0; i < num; i++)
            {
                int num2;
                if (!SchemaVersion<VehicleSchedule>.OlderThan(2))
                {
                    byte b = reader.ReadByte();
                    num2 = b;
                }
                else
                {
                    num2 = 1;
                }
                RootTask item = CreateRootTask((RootTaskTypeSurrogate)num2, vehicle);
                item.Read(reader);
                tasks.Add(item);
            }
        }

        /// <summary>
        /// Mirrors ReadTasks: writes the count, then a type byte and the task's own data for each
        /// task.
        /// </summary>
        internal static void WriteTasks(StateBinaryWriter writer, List<RootTask> tasks)
        {
            writer.WriteInt(tasks.Count);
            foreach (RootTask task in tasks)
            {
                writer.WriteByte((byte)GetRootTaskTypeSurrogate(task));
                task.Write(writer);
            }
        }

        internal void OnVehicleDetached()
        {
            TryCancelCurrentTask();
        }

        internal void OnVehicleRemove()
        {
            TryCancelCurrentTask();
        }

        /// <summary>
        /// Reads the fields in the same order Write emits them: TaskIndex, tasks, override type
        /// byte and data, traverse order, direction flag.
        /// </summary>
        internal void Read(StateBinaryReader reader)
        {
            TaskIndex = reader.ReadInt();
            ReadTasks(reader, Vehicle, _tasks);
            byte b = reader.ReadByte();
            // Data from before schema 1 used byte values 1 and 2 for a layout that is read and
            // discarded here. Any other byte is an override type code.
            if (SchemaVersion<VehicleSchedule>.OlderThan(1) && (b == 1 || b == 2))
            {
                if (reader.ReadBool())
                {
                    reader.ReadFloat();
                }
                if (b == 2)
                {
                    reader.ReadInt();
                    reader.ReadFloat();
                }
            }
            else
            {
                OverrideTask = CreateOverrideTask((OverrideTaskTypeSurrogate)b);
                OverrideTask?.Read(reader);
            }
            TraverseOrder = (VehicleScheduleTraverseOrder)reader.ReadByte();
            TraverseOrderInversed = reader.ReadBool();
        }

        internal void UpdateTasks()
        {
            if (Vehicle.IsEnabled && !Vehicle.IsWrecked)
            {
                // Captured before CheckForCompletedTask can clear CurrentTask. This way the depot
                // request below fires only when switching away from an earlier task, not when
                // starting from none.
                VehicleTask currentTask = CurrentTask;
                CheckForCompletedTask();
                // While an override exists, it takes priority and the root list is not consulted.
                if (OverrideTask != null)
                {
                    if (CurrentTask == null)
                    {
                        CurrentTask = OverrideTask;
                    }
                }
                else
                {
                    RootTask expectedTask = GetExpectedTask();
                    if (expectedTask != CurrentTask)
                    {
                        // Switching cancels the previous task if it had started.
                        SetCurrentTask(expectedTask);
                        if (currentTask != null)
                        {
                            Manager<VehicleMaintenanceManager>.Current.TrySendToDepot(Vehicle);
                        }
                    }
                }
                // Runs after the task choice so the path update and the start both see the new
                // CurrentTask.
                Vehicle.TryUpdateDestinationAndPath();
                TryStartCurrentTask();
            }
            else if (CurrentTask != null)
            {
                // A disabled or wrecked vehicle drops its task; this also clears any override.
                TryCancelCurrentTask();
            }
        }

        internal void Write(StateBinaryWriter writer)
        {
            // Field order must match Read exactly.
            writer.WriteInt(TaskIndex);
            WriteTasks(writer, _tasks);
            writer.WriteByte((byte)GetOverrideTaskTypeSurrogate(OverrideTask));
            OverrideTask?.Write(writer);
            writer.WriteByte((byte)TraverseOrder);
            writer.WriteBool(TraverseOrderInversed);
        }

        /// <summary>
        /// Maps a persisted type code to a new task; unknown codes throw.
        /// </summary>
        private static RootTask CreateRootTask(RootTaskTypeSurrogate taskTypeSurrogate, Vehicle vehicle)
        {
            return taskTypeSurrogate switch
            {
                RootTaskTypeSurrogate.VehicleStation => new VehicleStationTask(vehicle),
                RootTaskTypeSurrogate.VehicleDepot => new VehicleDepotTask(vehicle),
                _ => throw new ArgumentException("Can't create a task from the provided surrogate."),
            };
        }

        /// <summary>
        /// Does the reverse of CreateRootTask. Any other RootTask subclass cannot be saved and
        /// throws.
        /// </summary>
        private static RootTaskTypeSurrogate GetRootTaskTypeSurrogate(RootTask task)
        {
            if (task is VehicleStationTask)
            {
                return RootTaskTypeSurrogate.VehicleStation;
            }
            if (task is VehicleDepotTask)
            {
                return RootTaskTypeSurrogate.VehicleDepot;
            }
            throw new InvalidEnumArgumentException();
        }

        /// <summary>
        /// A completed override is simply dropped, leaving TaskIndex so the root schedule resumes
        /// where it was. A completed root task advances the index, and with no root tasks the
        /// position resets. A completed station task with TurnAround behaviour then flips the
        /// vehicle.
        /// </summary>
        private void CheckForCompletedTask()
        {
            if (CurrentTask != null && CurrentTask.IsCompleted)
            {
                VehicleTask currentTask = CurrentTask;
                CurrentTask.Stop();
                if (CurrentTask == OverrideTask)
                {
                    OverrideTask = null;
                }
                else if (_tasks.Count > 0)
                {
                    GoToNextTaskIndex();
                }
                else
                {
                    TaskIndex = 0;
                    TraverseOrderInversed = false;
                }
                CurrentTask = null;
                if (currentTask is VehicleStationTask vehicleStationTask2 && vehicleStationTask2.Behavior == VehicleStationTaskBehavior.TurnAround)
                {
                    Vehicle.Flip();
                }
            }
        }

        private OverrideTask CreateOverrideTask(OverrideTaskTypeSurrogate taskTypeSurrogate)
        {
            return taskTypeSurrogate switch
            {
                OverrideTaskTypeSurrogate.None => null,
                OverrideTaskTypeSurrogate.DriveToDepot => new DriveToDepotOverrideTask(Vehicle),
                _ => throw new ArgumentException("Can't create override task from the provided surrogate."),
            };
        }

        /// <summary>
        /// Computes the next index from the stored position, with skipping, along with the
        /// direction flag it would produce. It does not store either value.
        /// </summary>
        private int GetNextTaskIndex(out bool traverseOrderInversed)
        {
            traverseOrderInversed = TraverseOrderInversed;
            return GetNextTaskIndex(TaskIndex, ref traverseOrderInversed, skipTasks: true);
        }

        private OverrideTaskTypeSurrogate GetOverrideTaskTypeSurrogate(OverrideTask task)
        {
            if (task != null)
            {
                if (task is DriveToDepotOverrideTask)
                {
                    return OverrideTaskTypeSurrogate.DriveToDepot;
                }
                throw new InvalidEnumArgumentException();
            }
            return OverrideTaskTypeSurrogate.None;
        }

        private void GoToNextTaskIndex()
        {
            // Commits both the next index and the direction that goes with it.
            TaskIndex = GetNextTaskIndex(out bool traverseOrderInversed);
            TraverseOrderInversed = traverseOrderInversed;
        }

        private void SetCurrentTask(RootTask newTask)
        {
            TryCancelCurrentTask();
            CurrentTask = newTask;
        }

        /// <summary>
        /// Cancels the task only if it had started. It also drops the override, so a cancelled
        /// override is not resumed later.
        /// </summary>
        private void TryCancelCurrentTask()
        {
            if (CurrentTask != null)
            {
                if (CurrentTask.IsStarted)
                {
                    CurrentTask.Cancel();
                }
                CurrentTask = null;
                OverrideTask = null;
            }
        }

        private void TryStartCurrentTask()
        {
            if (CurrentTask != null && !CurrentTask.IsStarted)
            {
                CurrentTask.Start();
            }
        }

        /// <summary>
        /// Takes one step with no skipping. In BackAndForth with 3 tasks it walks 0,1,2; from 2 it
        /// returns 1 and sets the flag, and going back, from 0 it returns 1 and clears the flag.
        /// The other order wraps, so 2 goes to 0 with 3 tasks. A single task falls through to the
        /// wrap and stays at 0.
        /// </summary>
        private int GetNextTaskIndexOnly(int taskIndex, ref bool traverseOrderInversed)
        {
            if (TraverseOrder == VehicleScheduleTraverseOrder.BackAndForth && _tasks.Count > 1)
            {
                if (traverseOrderInversed)
                {
                    int num = taskIndex - 1;
                    if (num < 0)
                    {
                        traverseOrderInversed = false;
                        return 1;
                    }
                    return num;
                }
                int num2 = taskIndex + 1;
                if (num2 >= _tasks.Count)
                {
                    traverseOrderInversed = true;
                    return _tasks.Count - 2;
                }
                return num2;
            }
            return (taskIndex + 1) % _tasks.Count;
        }

        /// <summary>
        /// Returns the task that should remain expected once taskToRemove is gone. That is the
        /// current expected task, or the next one when the expected task is the one being removed.
        /// It returns null when the list is about to become empty.
        /// </summary>
        private RootTask GetTaskToRestoreIndex(RootTask taskToRemove)
        {
            if (_tasks.Count == 1)
            {
                return null;
            }
            RootTask expectedTask = GetExpectedTask();
            if (taskToRemove == expectedTask)
            {
                bool traverseOrderInversed = default;
                return _tasks[GetNextTaskIndex(out traverseOrderInversed)];
            }
            return expectedTask;
        }

        /// <summary>
        /// These values are stored as bytes in saved data, so they must stay the same for old saves
        /// to load.
        /// </summary>
        private enum OverrideTaskTypeSurrogate
        {
            None = 0,
            DriveToDepot = 3
        }

        /// <summary>
        /// Also stored as bytes; 1 is the type assumed for data older than schema 2.
        /// </summary>
        private enum RootTaskTypeSurrogate
        {
            VehicleStation = 1,
            VehicleDepot = 2
        }
    }
}

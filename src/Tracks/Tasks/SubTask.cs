/*
 * Base for steps nested under a VehicleStationTask. Each step keeps its parent, uses the parent's
 * vehicle, and finds its index in the parent's subtask list. The storage-transaction hooks default
 * to no storage, no transaction and refusal, so subclasses override only the hooks they handle.
 * Clone builds a new instance of the runtime type through reflection and copies state with
 * CopyFrom.
 */
using System;
using JetBrains.Annotations;

namespace QuateRel.Tracks.Tasks
{
	public abstract class SubTask : ScheduleTask
	{
		protected SubTask(VehicleStationTask parentTask) : base(parentTask.Vehicle)
		{
			ParentTask = parentTask ?? throw new ArgumentNullException(nameof(parentTask));
		}

		[NotNull]
		public VehicleStationTask ParentTask { get; }

		public static SubTask Create(Type type, VehicleStationTask parentTask)
		{
			// The subclass needs a public constructor that takes a VehicleStationTask.
			return (SubTask) Activator.CreateInstance(type, parentTask);
		}

		public SubTask Clone(VehicleStationTask parentTask)
		{
			SubTask task = Create(GetType(), parentTask);
			task.CopyFrom(this);
			return task;
		}

		public virtual void CommitTransaction(VehicleUnit unit, NodeStoragePair source, NodeStoragePair target,
			IStorageTransaction transaction)
		{
		}

		public virtual IStorageTransaction CreateTransaction(VehicleUnit unit, NodeStoragePair source,
			NodeStoragePair target)
		{
			return null;
		}

		public override int GetIndex()
		{
			return ParentTask.GetSubTasks().IndexOf(this);
		}

		public virtual IStorage GetStorage(VehicleUnit unit)
		{
			return null;
		}

		public virtual bool TryAcceptTransaction(VehicleUnit unit, NodeStoragePair source, NodeStoragePair target,
			IStorageTransaction transaction, bool preview)
		{
			return false;
		}

		protected virtual void CopyFrom(SubTask vehicleTask)
		{
		}
	}
}

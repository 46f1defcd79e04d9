/*
 * A station subtask that refits the parent's target units to carry a chosen Item. It owns a
 * RefitTaskDelayedAction and hands that action the item, progress, serialization, stopping and the
 * run itself, in each case after the base call.
 */
using System.Collections;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
	public class RefitTask : UnitsTask
	{
		private readonly RefitTaskDelayedAction _action;

		public RefitTask(VehicleStationTask parentTask) : base(parentTask)
		{
			_action = new RefitTaskDelayedAction(this);
		}

		public Item Item
		{
			get => _action.Item;
			set => _action.Item = value;
		}

		public override float? Progress => _action.Progress;

		public override DisplayString Status => S.TaskRefitStatus;

		internal override int GetVersion()
		{
			// A null Item adds a null asset id, so choosing or clearing the item changes the
			// version.
			return System.HashCode.Combine(base.GetVersion(), Item?.AssetId);
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			_action.Read(reader);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			_action.Write(writer);
		}

		protected override void CopyFrom(SubTask original)
		{
			base.CopyFrom(original);
			// The cast holds because Clone creates an instance of the same runtime type before
			// calling CopyFrom.
			Item = ((RefitTask)original).Item;
		}

		protected override void OnStop()
		{
			base.OnStop();
			_action.OnStop();
		}

		protected override IEnumerator Run()
		{
			// Yields the action's enumerator, so this task runs until the delayed action
			// completes.
			yield return _action.Run();
		}
	}
}

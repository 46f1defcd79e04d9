/*
 * Refits units after a delay. It sets each of the owning RefitTask's target units to the storage
 * that matches Item, or clears the storage of every target unit when Item is null. The delay
 * equals the number of units that will change.
 */
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
	public class RefitTaskDelayedAction : VehicleTaskDelayedAction
	{
		private readonly RefitTask _task;

		public RefitTaskDelayedAction(RefitTask task) : base(task.Vehicle)
		{
			_task = task;
		}

		public Item Item { get; set; }

		protected override float DelayDuration => GetDelayDuration();

		public override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			Item = reader.ReadAsset<Item>();
		}

		public override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			// A null Item is written as 0; Read restores it through ReadAsset.
			writer.WriteInt(Item?.AssetId ?? 0);
		}

		protected override void DoDelayedAction()
		{
			ImmutableUniqueList<VehicleUnit> units = _task.GetTargetUnits();
			for (var i = 0; i < units.Count; i++)
			{
				VehicleUnit unit = units[i];
				// Units with no storage for the chosen item are skipped, and GetDelayDuration
				// counts them out in the same way.
				if (Item != null)
				{
					Storage storageToSet = GetStorageToSet(unit);
					if (storageToSet != null)
					{
						StorageHelper.Set(unit, false, storageToSet);
					}
				}
				else
				{
					StorageHelper.Set(unit, true, null);
				}
			}
		}

		private float GetDelayDuration()
		{
			var count = 0;
			ImmutableUniqueList<VehicleUnit> units = _task.GetTargetUnits();
			for (var i = 0; i < units.Count; i++)
			{
				// Example: with 3 target units, an Item set and a matching storage for 2 of them,
				// the delay is 2. With Item null, all 3 are counted.
				if (Item == null || GetStorageToSet(units[i]) != null)
				{
					count++;
				}
			}

			return count;
		}

		private Storage GetStorageToSet(VehicleUnit unit)
		{
			// The bool returned by TryGetStorage is ignored, and callers test the returned storage
			// for null instead.
			LazyManager<StorageManager>.Current.TryGetStorage(unit.SharedData.AssetId, Item, out Storage storage);
			return storage;
		}
	}
}

/*
 * Abstract base for schedule entries that report their list index and a version hash.
 */
namespace QuateRel.Tracks.Tasks
{
	public abstract class ScheduleTask : VehicleTask
	{
		public abstract int GetIndex();

		internal abstract int GetVersion();

		protected ScheduleTask(Vehicle vehicle) : base(vehicle)
		{
		}
	}
}

/*
 * Abstract vehicle task whose constructor only passes the vehicle to VehicleTask.
 */
namespace QuateRel.Tracks.Tasks
{
	public abstract class OverrideTask : VehicleTask
	{
		protected OverrideTask(Vehicle vehicle) : base(vehicle)
		{
		}
	}
}

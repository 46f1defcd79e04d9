/*
 * Train unit shared data; adds nothing to the vehicle unit shared data.
 */
namespace QuateRel.Tracks.Rails
{
	public class TrainUnitSharedData : VehicleUnitSharedData
	{
	}
}

/*
 * Adds an optional SpawnConnection number to the conveyor placement fields.
 */
namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorOperatorConveyorInfoSurrogate : ConveyorInfoSurrogate
	{
		public int? SpawnConnection
		{
			get;
			set;
		}
	}
}

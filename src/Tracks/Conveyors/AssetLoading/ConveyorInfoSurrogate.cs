/*
 * Describes one conveyor placed in an asset: its URI, type, position, rotation, flip state and
 * Handle flag.
 */
namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorInfoSurrogate
	{
		public ConveyorType ConveyorType
		{
			get;
			set;
		}

		public bool Handle { get; set; }

		public bool IsFlipped
		{
			get;
			set;
		}

		public Xyz Position
		{
			get;
			set;
		}

		public BuildingRotation Rotation
		{
			get;
			set;
		}

		public string Uri
		{
			get;
			set;
		}
	}
}

/*
 * Configures chunk selection for the conveyor cleaner. Right-turn conveyors count as loop origins,
 * T and X junction conveyors are rejected as nodes, and every other track is accepted. The shared
 * Current instance is what the cleaner passes to TrackChunkSelectionHelper.
 */
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools
{
	public class ConveyorCleanerToolTrackNodeSelector : TrackNodeSelector<Track>
    {
        public static ConveyorCleanerToolTrackNodeSelector Current { get; private set; } = new ConveyorCleanerToolTrackNodeSelector();

        protected override bool IsLoopOrigin(Track track)
        {
            return track is Conveyor conveyor && conveyor.Type == ConveyorType.TurnRight;
        }

        protected override bool IsValid(Track track)
        {
            if (track is Conveyor conveyor)
            {
                // Junction types make a conveyor invalid; a non-conveyor track is treated as valid
                // by falling through to true.
                if (conveyor.Type == ConveyorType.TJunction || conveyor.Type == ConveyorType.XJunction)
                    return false;
            }

            return true;
        }
    }
}

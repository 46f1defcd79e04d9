/*
 * Holds only a track path's flip flag, copied out of a TrackPath by FromTrackPath.
 */
namespace QuateRel.Tracks
{
	public struct TrackPathSurrogate
	{
		public bool IsFlipped;

		public static TrackPathSurrogate FromTrackPath(TrackPath path)
		{
			return new TrackPathSurrogate()
			{
				IsFlipped = path.IsFlipped,
			};
		}
	}
}

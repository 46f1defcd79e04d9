/*
 * Holds a track joint, a position and a flip flag as one value, with equality and hashing over all
 * three fields so it can act as a dictionary key.
 */
using QuateRel.Tracks;

namespace QuateRel.Tools.TrackBuilder
{
    public struct VirtualTrack : System.IEquatable<VirtualTrack>
    {
        public TrackJoint Joint;

        public Xyz Position;

        public bool IsFlipped;

        /// <summary>
        /// Equal only when joint, position and flip flag all match.
        /// </summary>
        public bool Equals(VirtualTrack other)
        {
            return System.Collections.Generic.EqualityComparer<TrackJoint>.Default.Equals(Joint, other.Joint) && Position.Equals(other.Position) && IsFlipped.Equals(other.IsFlipped);
        }

        /// <summary>
        /// Null and boxed values of other types give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is VirtualTrack)
            {
                VirtualTrack track = (VirtualTrack)obj;
                return Equals(track);
            }
            return false;
        }

        /// <summary>
        /// Folds the same three field hashes that Equals compares, so equal values hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ((unchecked(-899766055 * -1521134295) + System.Collections.Generic.EqualityComparer<TrackJoint>.Default.GetHashCode(Joint)) * -1521134295 + System.Collections.Generic.EqualityComparer<Xyz>.Default.GetHashCode(Position)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(IsFlipped);
        }
    }
}

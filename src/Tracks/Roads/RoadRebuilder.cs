/*
 * Reshapes roads after their neighbours change: Invalidate checks which joints of a road have
 * connected roads and swaps the road for a different type, rotation or group of pieces. Straight
 * and Cap use a two-bit index from their end joints, or merge with both end neighbours into an
 * XJunction when a side neighbour appears. TurnRight, TJunction and XJunction use a four-bit index
 * from all four joints and fall back to three Straights when no shape fits. The lookup tables are
 * filled in OnInitialize, and new roads come from RoadManager through Take.
 */
namespace QuateRel.Tracks.Roads
{
    public class RoadRebuilder : TrackRebuilder<RoadRebuilder, Road>
    {
        /// <summary>
        /// Indexed by compactIndex, with bit 1 for a neighbour at end 0 and bit 2 for end 2. All
        /// four entries are set in OnInitialize.
        /// </summary>
        private readonly ReplaceInstruction?[] _compactReplaceInstructions = new ReplaceInstruction?[4];
        /// <summary>
        /// Indexed by regularIndex, with bits 1, 2, 4 and 8 for joints 0 to 3. Only layouts with at
        /// least two neighbours, other than the opposite pairs 5 and 10, have entries. A null entry
        /// means the road is split into straights.
        /// </summary>
        private readonly ReplaceInstruction?[] _regularReplaceInstructions = new ReplaceInstruction?[16];

        protected override void Invalidate(Road track)
        {
            // Immutable roads skip both reshaping branches and fall through to the joint loop at
            // the end.
            if (track.RebuildMode != RebuildMode.Immutable)
            {
                if (IsCompact(track))
                {
                    // Straight and Cap have different joint counts, so the joints are read from a
                    // Straight template at the same rotation. This gives four indices: 0 and 2 at
                    // the ends, 1 and 3 at the sides.
                    Road asset = LazyManager<RoadManager>.Current.GetAsset(track.AssetId, track.Rotation, RoadType.Straight, false);
                    TrackJoint joint0 = asset.Joints[0];
                    TrackJoint joint1 = asset.Joints[1];
                    TrackJoint joint2 = asset.Joints[2];
                    TrackJoint joint3 = asset.Joints[3];
                    Road connectedTrack0 = GetConnectedTrack(track, joint0);
                    Road connectedTrack1 = GetConnectedTrack(track, joint1);
                    Road connectedTrack2 = GetConnectedTrack(track, joint2);
                    Road connectedTrack3 = GetConnectedTrack(track, joint3);
                    // A side neighbour plus compact roads at both ends turns three one-deep pieces
                    // into a crossing. IsCompact rejects null, so connectedTrack0 and
                    // connectedTrack2 are non-null inside this branch.
                    if ((connectedTrack1 != null || connectedTrack3 != null) && IsCompact(connectedTrack0) && IsCompact(connectedTrack2))
                    {
                        // The three-deep XJunction is offset one cell back along the road axis: z
                        // for rotations 0 and 180, x otherwise.
                        Xyz direction = track.Rotation.Is0Or180() ? new Xyz(0, 0, -1) : new Xyz(-1, 0, 0);
                        // The merged road takes an embankment if any of the three pieces had one,
                        // the first positive rebuild index (else 0), and the first non-null city
                        // and company. Each is checked in the order this road, end 0, end 2.
                        bool withEmbankment = track.WithEmbankment || connectedTrack0.WithEmbankment || connectedTrack2.WithEmbankment;
                        int rebuildIndex = GetRebuildIndex(track) ?? GetRebuildIndex(connectedTrack0) ?? GetRebuildIndex(connectedTrack2) ?? 0;
                        Cities.City city = track.City ?? connectedTrack0.City ?? connectedTrack2.City;
                        Company company = track.Company ?? connectedTrack0.Company ?? connectedTrack2.Company;
                        BuildAndInvalidate(Take(track.AssetId, track.Position + direction, track.Rotation, RoadType.XJunction, withEmbankment, track.BuildTime, track.RebuildMode, rebuildIndex, city, company));
                        // All three replaced pieces are removed after the XJunction is built.
                        Remove(track);
                        Remove(connectedTrack0);
                        Remove(connectedTrack2);
                    }
                    else
                    {
                        // If only joint 0 is connected, the index is 1, which gives a Cap at the
                        // current rotation. Only joint 2 gives 2, a Cap turned 180. No neighbours
                        // or both neighbours give a Straight.
                        int compactIndex = 0;
                        if (connectedTrack0 != null)
                        {
                            compactIndex |= 1;
                        }
                        if (connectedTrack2 != null)
                        {
                            compactIndex |= 2;
                        }
                        TryReplace(track, _compactReplaceInstructions[compactIndex].Value);
                    }
                    return;
                }
                else if (IsRegular(track))
                {
                    // The regular types all have four joints, so the road's own joints are used.
                    TrackJoint joint0 = track.Joints[0];
                    TrackJoint joint1 = track.Joints[1];
                    TrackJoint joint2 = track.Joints[2];
                    TrackJoint joint3 = track.Joints[3];
                    Road connectedTrack0 = GetConnectedTrack(track, joint0);
                    Road connectedTrack1 = GetConnectedTrack(track, joint1);
                    Road connectedTrack2 = GetConnectedTrack(track, joint2);
                    Road connectedTrack3 = GetConnectedTrack(track, joint3);
                    // For example, neighbours on joints 1 and 2 give 2 | 4 = 6, which maps to a
                    // TurnRight turned 180 relative to the current rotation.
                    int regularIndex = 0;
                    if (connectedTrack0 != null)
                    {
                        regularIndex |= 1;
                    }
                    if (connectedTrack1 != null)
                    {
                        regularIndex |= 2;
                    }
                    if (connectedTrack2 != null)
                    {
                        regularIndex |= 4;
                    }
                    if (connectedTrack3 != null)
                    {
                        regularIndex |= 8;
                    }
                    ReplaceInstruction? replaceInstruction = _regularReplaceInstructions[regularIndex];
                    // No shape fits (zero or one neighbour, or two opposite ones), so the road is
                    // rebuilt as three Straights.
                    if (!replaceInstruction.HasValue)
                    {
                        // The straights point toward the first connected joint in the order 0 to
                        // 3; for example, only joint 1 gives 90. With no neighbour the rotation
                        // stays 0. The result is relative and is added to the road's own rotation.
                        BuildingRotation rotation = BuildingRotation.Rotate0;
                        if (connectedTrack0 != null)
                        {
                            rotation = BuildingRotation.Rotate0;
                        }
                        else if (connectedTrack1 != null)
                        {
                            rotation = BuildingRotation.Rotate90;
                        }
                        else if (connectedTrack2 != null)
                        {
                            rotation = BuildingRotation.Rotate180;
                        }
                        else if (connectedTrack3 != null)
                        {
                            rotation = BuildingRotation.Rotate270;
                        }
                        rotation = rotation.Add(track.Rotation);
                        // Steps along x or z depending on the final rotation, placing the three
                        // one-deep pieces at offsets 0, 1 and 2 from the road's position.
                        Xyz direction = rotation.Is0Or180() ? new Xyz(0, 0, 1) : new Xyz(1, 0, 0);
                        BuildAndInvalidate(Take(track.AssetId, track.Position + (direction * 0), rotation, RoadType.Straight, track.WithEmbankment, track.BuildTime, track.RebuildMode, track.RebuildIndex, track.City, track.Company));
                        BuildAndInvalidate(Take(track.AssetId, track.Position + (direction * 1), rotation, RoadType.Straight, track.WithEmbankment, track.BuildTime, track.RebuildMode, track.RebuildIndex, track.City, track.Company));
                        BuildAndInvalidate(Take(track.AssetId, track.Position + (direction * 2), rotation, RoadType.Straight, track.WithEmbankment, track.BuildTime, track.RebuildMode, track.RebuildIndex, track.City, track.Company));
                        Remove(track);
                    }
                    else
                    {
                        TryReplace(track, replaceInstruction.Value);
                    }
                    return;
                }
            }
            // Reached for immutable roads and for types outside both groups, such as the slopes.
            // It only looks up the connected road at each joint.
            foreach (TrackJoint joint in track.Joints)
            {
                GetConnectedTrack(track, joint);
            }
        }

        /// <summary>
        /// The rotations in both tables are relative to the road's current rotation, and TryReplace
        /// adds them on.
        /// </summary>
        protected override void OnInitialize()
        {
            _compactReplaceInstructions[0] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.Straight);
            _compactReplaceInstructions[1] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.Cap);
            _compactReplaceInstructions[2] = new ReplaceInstruction(BuildingRotation.Rotate180, RoadType.Cap);
            _compactReplaceInstructions[3] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.Straight);
            _regularReplaceInstructions[9] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.TurnRight);
            _regularReplaceInstructions[3] = new ReplaceInstruction(BuildingRotation.Rotate90, RoadType.TurnRight);
            _regularReplaceInstructions[6] = new ReplaceInstruction(BuildingRotation.Rotate180, RoadType.TurnRight);
            _regularReplaceInstructions[12] = new ReplaceInstruction(BuildingRotation.Rotate270, RoadType.TurnRight);
            _regularReplaceInstructions[14] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.TJunction);
            _regularReplaceInstructions[13] = new ReplaceInstruction(BuildingRotation.Rotate90, RoadType.TJunction);
            _regularReplaceInstructions[11] = new ReplaceInstruction(BuildingRotation.Rotate180, RoadType.TJunction);
            _regularReplaceInstructions[7] = new ReplaceInstruction(BuildingRotation.Rotate270, RoadType.TJunction);
            _regularReplaceInstructions[15] = new ReplaceInstruction(BuildingRotation.Rotate0, RoadType.XJunction);
        }

        private int? GetRebuildIndex(Road track)
        {
            // Zero or negative indices become null, so the ?? chain in Invalidate moves on to the
            // next road.
            return track.RebuildIndex > 0 ? track.RebuildIndex : null;
        }

        /// <summary>
        /// True for a Straight or Cap that may be rebuilt; null and immutable roads are not
        /// compact.
        /// </summary>
        private bool IsCompact(Road track)
        {
            if (track == null || track.RebuildMode == RebuildMode.Immutable)
            {
                return false;
            }
            RoadType type = track.Type;
            return type == RoadType.Cap || type == RoadType.Straight;
        }

        /// <summary>
        /// True for a TurnRight, TJunction or XJunction that may be rebuilt; null and immutable
        /// roads give false.
        /// </summary>
        private bool IsRegular(Road track)
        {
            if (track == null || track.RebuildMode == RebuildMode.Immutable)
            {
                return false;
            }
            RoadType type = track.Type;
            return type == RoadType.TurnRight || type == RoadType.TJunction || type == RoadType.XJunction;
        }

        /// <summary>
        /// Gets a road for the given asset, rotation, type and embankment from RoadManager and
        /// copies the build and ownership attributes onto it. It then places the road at the
        /// position with initializing set.
        /// </summary>
        private Road Take(int assetId, Xyz position, BuildingRotation rotation, RoadType type, bool withEmbankment, float buildTime, RebuildMode rebuildMode, int rebuildIndex, Cities.City city, Company company)
        {
            Road road = LazyManager<RoadManager>.Current.Take(assetId, rotation, type, withEmbankment);
            road.BuildTime = buildTime;
            road.RebuildMode = rebuildMode;
            road.RebuildIndex = rebuildIndex;
            road.City = city;
            road.Company = company;
            road.Place(position, initializing: true);
            return road;
        }

        /// <summary>
        /// Rebuilds in place only when the combined rotation or the type differs, so a road already
        /// in the target shape is left alone. The replacement keeps all other attributes of the old
        /// road.
        /// </summary>
        private void TryReplace(Road track, ReplaceInstruction replaceInstruction)
        {
            BuildingRotation rotation = track.Rotation.Add(replaceInstruction.Rotation);
            RoadType type = replaceInstruction.Type;
            if (track.Rotation != rotation || track.Type != type)
            {
                Build(Take(track.AssetId, track.Position, rotation, type, track.WithEmbankment, track.BuildTime, track.RebuildMode, track.RebuildIndex, track.City, track.Company));
                Remove(track);
            }
        }

        /// <summary>
        /// A target type and a rotation relative to the road being replaced.
        /// </summary>
        private struct ReplaceInstruction
        {
            public BuildingRotation Rotation;
            public RoadType Type;

            public ReplaceInstruction(BuildingRotation rotation, RoadType type)
            {
                Rotation = rotation;
                Type = type;
            }
        }
    }
}

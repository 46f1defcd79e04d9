/*
 * Swaps plain and cap rail pieces to match their neighbours. Invalidate builds a two-bit mask from
 * which of the first two joints have a connected track. It looks up a replacement type and
 * relative rotation in a four-entry table filled by OnInitialize. When either differs from the
 * current rail, it builds a copy with the same settings and removes the old one.
 */
using QuateRel.Buildings;

namespace QuateRel.Tracks.Rails {
public class RailRebuilder : TrackRebuilder<RailRebuilder, Rail> {
    private readonly ReplaceInstruction[] _diagonalReplaceInstructions = new ReplaceInstruction[4];
    private readonly ReplaceInstruction[] _straightReplaceInstructions = new ReplaceInstruction[4];

    protected override void Invalidate(Rail track) {
        // Immutable rails skip replacement, and so does every type other than straight, diagonal
        // and their caps.
        if (track.RebuildMode != RebuildMode.Immutable) {
            var isStraightCap = track.Type == RailType.StraightCap ||
                                track.Type == RailType.Straight;
            var isDiagonalCap = track.Type == RailType.DiagonalCap ||
                                track.Type == RailType.Diagonal;
            if (isStraightCap || isDiagonalCap) {
                var joints = track.Joints;
                // Bit 1 is set when joint 0 has a neighbour and bit 2 when joint 1 has one, so the
                // mask ranges from 0 to 3 and indexes the tables directly.
                var mask = 0;
                if (GetConnectedTrack(track, joints[0]) != null) {
                    mask |= 1;
                }

                if (GetConnectedTrack(track, joints[1]) != null) {
                    mask |= 2;
                }

                var replaceInstruction =
                    (isDiagonalCap ? _diagonalReplaceInstructions : _straightReplaceInstructions)[
                        mask];
                // The table rotation is added to the current rotation, not assigned: with mask 2,
                // a Rotate0 straight becomes a StraightCap turned by 180 degrees.
                var rotation = track.Rotation.Add(replaceInstruction.Rotation);
                var railType = replaceInstruction.Type;
                // When the type and rotation already match, nothing is rebuilt.
                if (track.Rotation != rotation || track.Type != railType) {
                    var rail = LazyManager<RailManager>.Current.Take(
                        track.AssetId,
                        rotation,
                        railType,
                        track.WithEmbankment);
                    rail.BuildTime = track.BuildTime;
                    rail.RebuildMode = track.RebuildMode;
                    rail.RebuildIndex = track.RebuildIndex;
                    rail.DisallowSignals = track.DisallowSignals;
                    rail.City = track.City;
                    rail.Company = track.Company;
                    rail.Place(track.Position, true);
                    Build(rail);
                    Remove(track);
                }

                return;
            }
        }

        foreach (var joint in track.Joints) {
            GetConnectedTrack(track, joint);
        }
    }

    protected override void OnInitialize() {
        // Masks 0 and 3 (no neighbour or both) give the plain piece, while 1 and 2 give a cap,
        // with the second one turned by 180 degrees.
        _straightReplaceInstructions[0] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.Straight);
        _straightReplaceInstructions[1] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.StraightCap);
        _straightReplaceInstructions[2] =
            new ReplaceInstruction(BuildingRotation.Rotate180, RailType.StraightCap);
        _straightReplaceInstructions[3] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.Straight);
        _diagonalReplaceInstructions[0] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.Diagonal);
        _diagonalReplaceInstructions[1] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.DiagonalCap);
        _diagonalReplaceInstructions[2] =
            new ReplaceInstruction(BuildingRotation.Rotate180, RailType.DiagonalCap);
        _diagonalReplaceInstructions[3] =
            new ReplaceInstruction(BuildingRotation.Rotate0, RailType.Diagonal);
    }

    private struct ReplaceInstruction {
        public BuildingRotation Rotation;
        public RailType Type;

        public ReplaceInstruction(BuildingRotation rotation, RailType type) {
            Rotation = rotation;
            Type = type;
        }
    }
}
}

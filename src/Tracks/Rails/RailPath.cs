/*
 * Keeps both end connections' block values in step with the units on the path: each gets plus one
 * per added unit and minus one per removed unit.
 */
namespace QuateRel.Tracks.Rails {
public class RailPath : TrackPath {
    public override void AddUnit(TrackUnit unit) {
        ((RailConnection) Connection1).AddBlockValue(1);
        ((RailConnection) Connection2).AddBlockValue(1);
        base.AddUnit(unit);
    }

    public override void RemoveUnit(TrackUnit unit) {
        ((RailConnection) Connection1).AddBlockValue(-1);
        ((RailConnection) Connection2).AddBlockValue(-1);
        base.RemoveUnit(unit);
    }

    public float GetPathNodeLength() {
        return Curve.Length;
    }
}
}

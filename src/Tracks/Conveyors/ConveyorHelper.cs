/*
 * Counts a conveyor as immutable only if its rebuild mode is Immutable and its parent is not a
 * bridge, tunnel or connector.
 */
using QuateRel.Buildings;

namespace QuateRel.Tracks.Conveyors {
  public static class ConveyorHelper {
    public static bool IsImmutable(this Conveyor conveyor) {
      return conveyor.RebuildMode == RebuildMode.Immutable &&
             conveyor.Parent is not (TrackBridge or TrackTunnel or ConveyorConnector);
    }
  }
}

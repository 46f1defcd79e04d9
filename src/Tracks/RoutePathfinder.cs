/*
 * Finds a path between two route station nodes for one cargo item, on top of the generic
 * Pathfinder. FindImmediately stores the item, the origin and the target, runs the base search and
 * fills the caller's list through PostFind. The overridden hooks give the base search three
 * things: the cost so far, a distance estimate to the target, and the neighbours the item may pass
 * through. Every call also records how long it took, which can be shown as a debug hint.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using QuateRel.Pathfinding;
using QuateRel.UI;

namespace QuateRel.Tracks {
  public class RoutePathfinder : Pathfinder<RouteStationPathNode> {
    /// <summary>
    /// 1 + (√5 − 2) is about 1.236, so in GetDistance2 a height gap weighs more than a horizontal
    /// gap of the same size.
    /// </summary>
    private readonly float _heightMultiplier = 1f + (Mathf.Sqrt(5f) - 2f);
    private readonly Stopwatch _stopwatch = new Stopwatch();

    public RoutePathfinder() { }

    public double ElapsedMilliseconds { get; private set; }

    public RouteStationPathNode Target { get; private set; }

    protected Item RoutedItem { get; private set; }

    /// <summary>
    /// This is a single shared instance, so each FindImmediately call overwrites its Target,
    /// RoutedItem and Origin.
    /// </summary>
    public static RoutePathfinder Current { get; private set; } = new RoutePathfinder();

    public bool FindImmediately(
      Item routedItem,
      RouteStationPathNode origin,
      RouteStationPathNode target,
      List<RouteStationPathNode> result
    ) {
      _stopwatch.Restart();
      try {
        // Initialize must run before PreFind and Find, because CheckCurrentNode, GetDistance2 and
        // OpenCurrentNode all read Target or RoutedItem.
        Initialize(routedItem, origin, target);
        PreFind();
        Find(10000);
        return PostFind(result);
      }
      finally {
        // This runs in finally, so the time is recorded and the hint is shown even when the search
        // throws.
        ElapsedMilliseconds = _stopwatch.ElapsedTicks / 10000f;
        ShowUpdatePathHint(origin.VehicleStation);
      }
    }

    public override void PreFind() {
      LazyManager<RoutePathNodeManager>.Current.Invalidate();
      base.PreFind();
    }

    protected override bool CheckCurrentNode(PathfinderNode<RouteStationPathNode> current) => current.Value == Target;

    protected override bool Equals(RouteStationPathNode value1, RouteStationPathNode value2) => object.Equals(value1, value2);

    /// <summary>
    /// The cost so far is the node's own length, plus the parent's cost, plus the connecting
    /// length. For example, a parent cost of 5, a connection of 3 and a node length of 2 give 10. A
    /// node with no parent (the origin) costs only its own length.
    /// </summary>
    protected override float GetDistance1(PathfinderNode<RouteStationPathNode> parent, RouteStationPathNode value) => GetLength(value) + (parent != null ? parent.Distance1 + parent.Value.NodeToConnection[value].Length : 0.0f);

    protected override float GetDistance2(RouteStationPathNode value) {
      Xyz position1 = value.VehicleStation.Position;
      Xyz position2 = Target.VehicleStation.Position;
      // The estimate is an axis-by-axis distance with height weighted, then doubled. For example,
      // gaps of 3, 1 and 4 give (3 + 1.236 + 4) × 2 ≈ 16.47.
      return (Mathf.Abs(position2.X - position1.X) + Mathf.Abs(position2.Y - position1.Y) * _heightMultiplier + Mathf.Abs(position2.Z - position1.Z)) * 2f;
    }

    protected override int GetHashCode(RouteStationPathNode value) => value.GetHashCode();

    protected override float GetLength(RouteStationPathNode value) => value.Length;

    protected override void OpenCurrentNode(PathfinderNode<RouteStationPathNode> current) {
      IReadOnlyList<RouteStationConnection> connections = current.Value.Connections;
      for (int index = 0; index < connections.Count; ++index) {
        RouteStationPathNode toPathNode = connections[index].ToPathNode;
        // Neighbours that cannot carry RoutedItem are never opened, so a found path only runs
        // through nodes that accept the item.
        if (toPathNode.IsTransportable(RoutedItem)) OpenNode(current, toPathNode);
      }
    }

    protected void ShowUpdatePathHint(VehicleStation originStation) {
      if (!DebugSettings.CargoRouteUpdatePath)
        return;
      string message = $"Update path [{RoutedItem.DisplayName}] [{NodesVisited} nodes] [{ElapsedMilliseconds:F2} ms]";
      // Searches slower than 1 ms are shown in red.
      Color color = ElapsedMilliseconds > 1.0 ? Color.red : Color.white;
      FloatingHint.ShowHint(message, originStation.HintPosition, color, new PanelColor(Color.black, 0.4f));
      UnityEngine.Debug.Log(message);
    }

    private void Initialize(Item routedItem, RouteStationPathNode origin, RouteStationPathNode target) {
      RoutedItem = routedItem;
      Origin = origin;
      Target = target;
    }
  }
}

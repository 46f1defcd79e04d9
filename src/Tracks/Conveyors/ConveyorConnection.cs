/*
 * Keeps a doubly linked list, FirstObstacle to LastObstacle, of the cargo on one connection,
 * sorted by ConnectionPosition in ascending order. Add inserts in order, AddFirst puts cargo at
 * the head, and Remove unlinks it in constant time.
 */
using QuateRel.Game.UI;

namespace QuateRel.Tracks.Conveyors {
  public class ConveyorConnection : TrackConnection {
    internal ConveyorCargo FirstObstacle;
    internal bool IsJunction;
    internal ConveyorCargo LastObstacle;
    internal ConveyorConnection NextConnection;

    public new ConveyorConnection InnerConnection => (ConveyorConnection)base.InnerConnection;

    public new Conveyor Track => (Conveyor)base.Track;

    internal DirectionWarningIndicator DirectionWarningIndicator { get; set; }

    public void Add(ConveyorCargo cargo) {
      ConveyorCargo previous = null;
      ConveyorCargo next = FirstObstacle;
      // Stops at the first cargo whose position is not below the new one, so on a tie the new
      // cargo goes first: adding 0.5 to 0.2 and 0.5 places it between them.
      while (next != null && cargo.ConnectionPosition > next.ConnectionPosition) {
        previous = next;
        next = next.NextObstacle;
      }

      Add(previous, next, cargo);
    }

    public void AddFirst(ConveyorCargo cargo) {
      Add(null, FirstObstacle, cargo);
    }

    public new ConveyorConnection GetOuterConnection(int index) {
      return (ConveyorConnection)base.GetOuterConnection(index);
    }

    /// <summary>
    /// The cargo must be in this list; if its PreviousObstacle is null it is treated as the head
    /// and FirstObstacle is replaced.
    /// </summary>
    public void Remove(ConveyorCargo cargo) {
      ConveyorCargo previous = cargo.PreviousObstacle;
      ConveyorCargo next = cargo.NextObstacle;
      if (previous != null)
        previous.NextObstacle = next;
      else
        FirstObstacle = next;
      if (next != null)
        next.PreviousObstacle = previous;
      else
        LastObstacle = previous;
      cargo.PreviousObstacle = null;
      cargo.NextObstacle = null;
    }

    private void Add(ConveyorCargo previous, ConveyorCargo next, ConveyorCargo cargo) {
      if (previous != null)
        previous.NextObstacle = cargo;
      else
        FirstObstacle = cargo;
      if (next != null)
        next.PreviousObstacle = cargo;
      else
        LastObstacle = cargo;
      cargo.PreviousObstacle = previous;
      cargo.NextObstacle = next;
    }
  }
}

/*
 * Connects conveyors to whatever exchanges items with them at their ends. GetCargo looks through a
 * non-start connection to its inner conveyor connection and returns the last cargo there once it
 * has reached the end. InputItem takes a matching item from that cargo and despawns it. OutputItem
 * checks whether there is room for a new cargo at the start of a conveyor connection and spawns
 * one there unless previewing.
 */
namespace QuateRel.Tracks.Conveyors
{
    using System;

    public static class ConveyorCargoHelper
    {
        public static ConveyorCargo GetCargo(TrackConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // Only a non-start connection whose inner connection is a conveyor is checked, so this
            // looks at the end where cargo arrives.
            if (!connection.IsStart && connection.InnerConnection is ConveyorConnection conveyorConnection)
            {
                var lastObstacle = conveyorConnection.LastObstacle;

                // Cargo halts with its centre HalfLength from the end, and 0.001 absorbs float
                // rounding. With length 2 and position 0.9, the gap is 0.2, which is within 0.201.
                if (lastObstacle != null && (1 - lastObstacle.ConnectionPosition) * conveyorConnection.Length <= ConveyorCargo.HalfLength + 0.001f)
                {
                    return lastObstacle;
                }
            }

            return null;
        }

        public static Item GetItem(this TrackConnection connection)
        {
            var cargo = GetCargo(connection);

            return cargo != null ? cargo.Item : null;
        }

        public static bool InputItem(this TrackConnection connection, Item item)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            var obtained = GetCargo(connection);

            // Compares the item with ==, and despawns the cargo only on a match. A mismatch or an
            // empty end returns false and leaves the cargo in place.
            if (obtained != null && obtained.Item == item)
            {
                Manager<ConveyorCargoManager>.Current.Despawn(obtained);

                return true;
            }

            return false;
        }

        public static bool OutputItem(this TrackConnection connection, Item item, bool preview = false)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (connection.IsStart && connection is ConveyorConnection conveyorConnection)
            {
                // One cargo Length expressed as a fraction of the connection. There is room when
                // no obstacle sits within it. The cargo spawns at half that fraction, so its
                // centre is HalfLength from the start: length 2 gives 0.2, and the cargo spawns at
                // 0.1.
                var position = ConveyorCargo.Length / connection.Length;

                if (conveyorConnection.FirstObstacle == null || conveyorConnection.FirstObstacle.ConnectionPosition > position)
                {
                    // Preview reports whether there is room without spawning anything.
                    if (!preview)
                    {
                        Manager<ConveyorCargoManager>.Current.Spawn(item, conveyorConnection, position / 2);
                    }

                    return true;
                }
            }

            return false;
        }
    }
}

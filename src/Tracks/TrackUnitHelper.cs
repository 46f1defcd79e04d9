/*
 * Moves a TrackPosition along chained track connections and clips the move against units on the
 * same TrackPath. Travel steps connection by connection, asking an IConnectionSelector for each
 * next connection and an IObstacleDetector for blocking points. DetectObstacle clips a move
 * against every unit registered on a connection's path and uses IsTravelClampedByObstacle for the
 * arithmetic.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
    public static class TrackUnitHelper
    {
        /// <summary>
        /// Sentinel placed in TravelResult.Obstacle when no next connection exists.
        /// </summary>
        public static readonly object EndOfTrackObstacle = new object();

        public static float DetectObstacle(
          TrackConnection connection,
          float position,
          float position2,
          ref object obstacle,
          IObstacleDetectorFilter filter = null)
        {
            // Checks each unit registered on the path and stops early once the move is clipped to
            // zero length; obstacle ends as the last unit that clipped it.
            TrackPath path = connection.Path;
            for (int index = 0; index < path.UnitCount; ++index)
            {
                if (position2 - position != 0.0)
                {
                    TrackUnit unit = path.GetUnit(index);
                    if (filter == null || filter.FilterObstacle(unit))
                    {
                        TrackConnection connection1 = unit.FrontBound.Connection;
                        TrackConnection connection2 = unit.RearBound.Connection;
                        bool flag1 = connection1 != null && connection1.Path == connection.Path;
                        bool flag2 = connection2 != null && connection2.Path == connection.Path;
                        float num1 = 0.0f;
                        float num2 = 1f;
                        // Builds the span the unit covers on this connection: rear to front when
                        // both bounds lie on this path, 0 to the front or rear to 1 when only one
                        // does, and all of 0 to 1 when neither does. A bound on a different
                        // connection of the same path is converted with Helper.ConditionalFlip.
                        if (flag1)
                        {
                            bool flag3 = unit.FrontBound.Connection != connection;
                            num2 = Helper.ConditionalFlip(unit.FrontBound.Position, flag3);
                            if (!flag2)
                                num1 = Helper.ConditionalFlip(0.0f, flag3);
                        }
                        if (flag2)
                        {
                            bool flag3 = unit.RearBound.Connection != connection;
                            num1 = Helper.ConditionalFlip(unit.RearBound.Position, flag3);
                            if (!flag1)
                                num2 = Helper.ConditionalFlip(1f, flag3);
                        }
                        if (IsTravelClampedByObstacle(connection, position, ref position2, num1, num2))
                            obstacle = unit;
                    }
                }
                else
                    break;
            }
            return position2;
        }

        /// <summary>
        /// Clips a move from position toward position2 against the span bound1 to bound2, working
        /// in the fraction t of the move. Starting strictly inside the span, or on its edge moving
        /// into it, allows no movement; otherwise the move stops at the nearer entry point.
        /// Example: 0.2 to 0.8 against 0.5 to 0.9 gives t 0.5 and 1.17, the latter capped to 1, so
        /// position2 becomes 0.5 and true is returned.
        /// </summary>
        public static bool IsTravelClampedByObstacle(
          TrackConnection connection,
          float position,
          ref float position2,
          float bound1 = 0f,
          float bound2 = 1f)
        {
            float num1 = position2 - position;
            if (num1 == 0.0)
                return false;
            float num2 = (bound1 - position) / num1;
            float num3 = (bound2 - position) / num1;
            Helper.Sort(ref num2, ref num3);
            float num4;
            if (num2 < 0.0 && num3 > 0.0)
            {
                num4 = 0.0f;
            }
            else
            {
                if (num2 < 0.0 || num2 > 1.0)
                    num2 = 1f;
                if (num3 <= 0.0 || num3 > 1.0)
                    num3 = 1f;
                num4 = Mathf.Min(num2, num3);
            }
            position2 = position + num1 * num4;
            return num4 < 1.0;
        }

        /// <summary>
        /// Positions are fractions 0 to 1 of a connection and distance is in track length,
        /// converted by dividing by connection.Length; a Vehicle selector narrows the limits per
        /// connection. Example: at 0.5 on a length 4 connection with distance 3, the target 1.25 is
        /// clamped to 1 leaving 1; on a next connection of length 2 it ends at 0.5 and
        /// TraveledDistance is 3.
        /// </summary>
        public static TravelResult Travel(
          TrackPosition trackPosition,
          float distance,
          IConnectionSelector connectionSelector,
          IObstacleDetector obstacleDetector)
        {
            TravelResult travelResult = new TravelResult()
            {
                TrackPosition = trackPosition
            };
            float a = distance;
            Vehicle vehicle = connectionSelector as Vehicle;
            while (true)
            {
                TrackConnection connection = travelResult.TrackPosition.Connection;
                int connectionIndex = travelResult.TrackPosition.ConnectionIndex;
                float num1 = travelResult.TrackPosition.Position;
                float num2 = vehicle != null ? vehicle.GetMinPosition(connection) : 0.0f;
                float num3 = vehicle != null ? vehicle.GetMaxPosition(connection) : 1f;
                int index = connectionIndex;
                // Sitting at a limit and moving past it advances the index, with the position
                // reset to the matching end of the next connection.
                if (num1 >= (double)num3 && a > 0.0)
                {
                    ++index;
                    num1 = 0.0f;
                }
                else if (num1 <= (double)num2 && a < 0.0)
                {
                    --index;
                    num1 = 1f;
                }
                if (connectionIndex != index)
                {
                    connection = connectionSelector != null ? connectionSelector.SelectConnection(connection, connectionIndex, index) : null;
                    if (connection != null)
                    {
                        if (vehicle != null)
                        {
                            if (num1 == 0.0)
                                num1 = vehicle.GetMinPosition(connection);
                            else if (num1 == 1.0)
                                num1 = vehicle.GetMaxPosition(connection);
                        }
                    }
                    else
                    {
                        travelResult.Obstacle = EndOfTrackObstacle;
                        break;
                    }
                    connectionIndex = index;
                }
                float num4 = num1 + a / connection.Length;
                if (obstacleDetector != null)
                {
                    float num5 = obstacleDetector.DetectObstacle(connection, num1, num4, ref travelResult.Obstacle);
                    if (travelResult.Obstacle != null)
                    {
                        // An obstacle that allows no progress ends travel without updating the
                        // position.
                        if (num5 != (double)num1)
                        {
                            num4 = num5;
                        }
                        else
                            break;
                    }
                }
                bool flag = Helper.Clamp(ref num4, num2, num3);
                a -= (num4 - num1) * connection.Length;
                travelResult.TrackPosition.Connection = connection;
                travelResult.TrackPosition.ConnectionIndex = connectionIndex;
                travelResult.TrackPosition.Position = num4;
                if (travelResult.Obstacle == null)
                {
                    // Ending inside the limits means the whole distance was covered; a clamp means
                    // travel continues onto the next connection.
                    if (!flag)
                        a = 0.0f;
                    else
                        continue;
                }
                break;
            }
            travelResult.TraveledDistance = distance - a;
            return travelResult;
        }
    }
}

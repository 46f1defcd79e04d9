/*
 * Models a unit that occupies a stretch of track between a rear and a front TrackPosition and
 * moves it forward along connected track. Path holds the chain of connections the unit spans; the
 * front starts at index 0 and rear connections get lower, possibly negative, indices, which the
 * bounds store. Movement runs through TrackUnitHelper.Travel, which calls back SelectConnection
 * each time it crosses into a neighbouring index, letting the unit grow Path. Each TrackPath under
 * the unit is reference counted and registered with AddUnit, which is how obstacle detection finds
 * other units. Attach must precede MoveBounds and Detach.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks
{
    public class TrackUnit : MonoBehaviour, IConnectionSelector, IObstacleDetector, IObstacleDetectorFilter
    {
        protected readonly PathCollection Path = new PathCollection();
        protected readonly List<TrackUnitPoint> Points = new List<TrackUnitPoint>();
        /// <summary>
        /// Counts, per TrackPath, how many captured connections of Path belong to it; the unit
        /// stays registered with a path only while its count is above zero.
        /// </summary>
        private readonly Dictionary<TrackPath, int> _capturedTrackPaths = new Dictionary<TrackPath, int>();
        private Company _company;
        /// <summary>
        /// True only during the front bound's travel in MoveBounds, so OnConnectionReached fires
        /// only for those moves.
        /// </summary>
        private bool _movingBounds;
        /// <summary>
        /// Set by WrappedTravel before each travel and read by SelectConnection to decide whether
        /// Path may be extended.
        /// </summary>
        private bool _resolveConnections;

        public TrackUnit()
        {
        }

        public Company Company
        {
            get
            {
                return _company;
            }
            // Assigning any value, even the current company, first removes the unit from the old
            // company's list and then adds it to the new one; null only removes.
            set
            {
                if (_company != null)
                    LazyManager<TrackUnitManager>.Current.RemoveFromCompany(this);
                _company = value;
                if (_company == null)
                    return;
                LazyManager<TrackUnitManager>.Current.AddToCompany(this);
            }
        }

        public bool Debug { get; set; }

        public bool Flipped { get; set; }

        public bool SelectFirstConnection { get; set; }

        public TrackPosition FrontBound { get; protected set; }

        public int Id { get; protected set; }

        public bool IsAttached { get; protected set; }

        public float Length { get; protected set; }

        public TrackPosition RearBound { get; protected set; }

        /// <summary>
        /// Place's result is not checked, so attaching proceeds even when placement reported an
        /// obstacle. Track paths over the whole span are captured before the OnAttached and
        /// OnAttachedOrRestored hooks run.
        /// </summary>
        public void Attach(TrackPosition trackPosition)
        {
            if (IsAttached)
                throw new InvalidOperationException("Already attached");
            IsAttached = true;
            Place(trackPosition);
            CaptureTrackPath(FrontBound.ConnectionIndex, RearBound.ConnectionIndex);
            OnAttached();
            OnAttachedOrRestored();
        }

        public void Detach()
        {
            if (!IsAttached)
                throw new InvalidOperationException("Already detached");
            ReleaseTrackPath(FrontBound.ConnectionIndex, RearBound.ConnectionIndex);
            Path.Clear();
            IsAttached = false;
            OnDetached();
        }

        /// <summary>
        /// MoveBounds passes the unit itself as detector, so this runs during its travel; the
        /// default forwards to DefaultObstacleDetector.Current.
        /// </summary>
        public virtual float DetectObstacle(
          TrackConnection connection,
          float position,
          float position2,
          ref object obstacle)
        {
            return DefaultObstacleDetector.Current.DetectObstacle(connection, position, position2, ref obstacle);
        }

        public virtual bool FilterObstacle(TrackUnit unit)
        {
            return true;
        }

        /// <summary>
        /// Turns the unit around in place: the trimmed Path is reversed both in order and in the
        /// direction of each connection, and the old rear becomes the new front. Paths are released
        /// first and captured again afterward because every connection in Path is replaced.
        /// </summary>
        public void FlipImmediately()
        {
            if (Path.Count == 0)
                return;
            Path.ShrinkFront(FrontBound.ConnectionIndex);
            Path.ShrinkRear(RearBound.ConnectionIndex);
            ReleaseTrackPath(FrontBound.ConnectionIndex, RearBound.ConnectionIndex);
            // Example: a rear at 0.3 on connection A gives a front at 0.7 on A's inner connection.
            // The front keeps its index because, once Path is trimmed to the bounds, the swap
            // below moves the old rear connection to that index.
            FrontBound = new TrackPosition(RearBound.Connection.InnerConnection, FrontBound.ConnectionIndex, 1f - RearBound.Position);
            for (int rearIndex = Path.RearIndex; rearIndex <= Path.FrontIndex; ++rearIndex)
                Path[rearIndex] = Path[rearIndex].InnerConnection;
            for (int index1 = 0; index1 < Path.Count / 2; ++index1)
            {
                int index2 = Path.RearIndex + index1;
                int index3 = Path.FrontIndex - index1;
                TrackConnection point = Path[index2];
                Path[index2] = Path[index3];
                Path[index3] = point;
            }
            UpdatePosition(false);
            CaptureTrackPath(FrontBound.ConnectionIndex, RearBound.ConnectionIndex);
            OnFlip();
        }

        /// <summary>
        /// Moves only the front bound forward, then lets UpdatePosition pull the points and the
        /// rear bound along behind it.
        /// </summary>
        public void MoveBounds(float distance, bool resolveConnections)
        {
            if (!IsAttached)
                throw new InvalidOperationException("Can't move unattached unit.");
            // Negative distances are rejected; the unit only moves toward its front.
            if (distance < 0.0)
                throw new InvalidOperationException();
            TrackPosition frontBound = FrontBound;
            int connectionIndex = frontBound.ConnectionIndex;
            _movingBounds = true;
            TravelResult travelResult = WrappedTravel(frontBound, distance, resolveConnections, this);
            _movingBounds = false;
            TrackPosition trackPosition = travelResult.TrackPosition;
            // The old front index is skipped because it is already captured. Example: a front
            // moving from index 2 into index 4 captures indices 3 and 4.
            CaptureTrackPath(connectionIndex, trackPosition.ConnectionIndex, true);
            FrontBound = trackPosition;
            // When no distance was covered, the points and rear bound keep their previous state.
            if (travelResult.TraveledDistance == 0.0)
                return;
            UpdatePosition(true);
        }

        public virtual void OnDrawGizmos()
        {
            if (!IsAttached)
                return;
            if (DebugSettings.TrackUnitBounds)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(FrontBound.ToWorldPoint(), 0.1f);
                Gizmos.color = Color.blue;
                for (int index1 = 0; index1 < Points.Count; ++index1)
                    Gizmos.DrawWireSphere(Points[index1].Position, 0.1f);
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(RearBound.ToWorldPoint(), 0.1f);
            }
            if (!Debug || !DebugSettings.TrackUnitPaths)
                return;
            DrawPathGizmos();
        }

        public virtual void OnDrawGizmosSelected()
        {
            if (!DebugSettings.TrackUnitPaths)
                return;
            DrawPathGizmos();
        }

        /// <summary>
        /// Rebuilds Path from scratch: the given connection becomes index 0, and travelling back by
        /// Length with connection resolution grows Path toward the rear and sets RearBound. No
        /// paths are captured here; Attach does that. Returns false when the detector from
        /// GetPlaceObstacleDetector or the end of track stopped the travel.
        /// </summary>
        public bool Place(TrackPosition trackPosition)
        {
            Path.Clear();
            Path.AddToFront(trackPosition.Connection);
            trackPosition.ConnectionIndex = 0;
            FrontBound = trackPosition;
            TravelResult travelResult = WrappedTravel(FrontBound, -Length, true, GetPlaceObstacleDetector());
            RearBound = travelResult.TrackPosition;
            UpdatePosition(false);
            return travelResult.Obstacle == null;
        }

        /// <summary>
        /// Tears down in order: leave the track, leave the company, unregister from
        /// TrackUnitManager, clear the Id and destroy the GameObject; Unregister needs the Id still
        /// set.
        /// </summary>
        public virtual void Remove()
        {
            if (IsAttached)
                Detach();
            if (Company != null)
                Company = null;
            LazyManager<TrackUnitManager>.Current.Unregister(this);
            Id = 0;
            Destroy(gameObject);
        }

        /// <summary>
        /// Callback from TrackUnitHelper.Travel when it crosses from connectionIndex into the
        /// neighbouring connectionIndex2; a null result makes Travel stop with EndOfTrackObstacle.
        /// Any step other than one index throws.
        /// </summary>
        public TrackConnection SelectConnection(
          TrackConnection connection,
          int connectionIndex,
          int connectionIndex2)
        {
            if (Mathf.Abs(connectionIndex2 - connectionIndex) != 1)
                throw new ArgumentException();
            TrackConnection trackConnection = null;
            if (Path.ContainsIndex(connectionIndex2))
            {
                trackConnection = Path[connectionIndex2];
                // A stored connection whose track is gone or not built is dropped, and Path is cut
                // back to the current index on that side so the entry can be chosen anew.
                if (trackConnection == null || trackConnection.Track == null || !trackConnection.Track.IsBuilt)
                {
                    if (connectionIndex2 > connectionIndex)
                        Path.ShrinkFront(connectionIndex);
                    if (connectionIndex2 < connectionIndex)
                        Path.ShrinkRear(connectionIndex);
                    trackConnection = null;
                }
            }
            // New connections are picked only while resolving and only just past an end of Path;
            // any other index throws.
            if (trackConnection == null && _resolveConnections)
            {
                if (connectionIndex2 == Path.FrontIndex + 1)
                {
                    trackConnection = SelectNextConnection(connection);
                    if (trackConnection != null)
                        Path.AddToFront(trackConnection);
                }
                else if (connectionIndex2 == Path.RearIndex - 1)
                {
                    trackConnection = SelectPreviousConnection(connection);
                    if (trackConnection != null)
                        Path.AddToRear(trackConnection);
                }
                else
                    throw new InvalidOperationException();
            }
            if (_movingBounds && trackConnection != null)
                OnConnectionReached(trackConnection);
            return trackConnection;
        }

        protected internal virtual void OnAttached()
        {
        }

        protected internal virtual void OnAttachedOrRestored()
        {
        }

        protected internal virtual void OnRestored()
        {
        }

        protected internal virtual void OnTrackRemoved()
        {
            Remove();
        }

        /// <summary>
        /// Fields must be read in the order Write wrote them. Bound connections are looked up by
        /// index in the Path just read, and a company byte of 0 means none. No paths are captured
        /// here; Restore does that.
        /// </summary>
        protected internal virtual void Read(StateBinaryReader reader)
        {
            ReadIsAttached(reader);
            if (IsAttached)
            {
                Path.Read(reader);
                int index1 = reader.ReadInt();
                float num1 = reader.ReadFloat();
                int index2 = reader.ReadInt();
                float num2 = reader.ReadFloat();
                FrontBound = new TrackPosition
                {
                    Connection = Path[index1],
                    ConnectionIndex = index1,
                    Position = num1
                };
                RearBound = new TrackPosition
                {
                    Connection = Path[index2],
                    ConnectionIndex = index2,
                    Position = num2
                };
                Flipped = reader.ReadBool();
            }
            byte id = reader.ReadByte();
            if (id != 0)
                Company = Manager<CompanyManager>.Current.Get(id);
        }

        /// <summary>
        /// Runs after Read: recomputes the points only for an attached unit, then captures track
        /// paths over the bound range.
        /// </summary>
        protected internal virtual void Restore()
        {
            RestoreInternal(IsAttached);
        }

        /// <summary>
        /// Bounds are written as an index into Path plus a position; only the low 8 bits of the
        /// company Id are stored, with 0 for no company.
        /// </summary>
        protected internal virtual void Write(StateBinaryWriter writer)
        {
            WriteIsAttached(writer);
            if (IsAttached)
            {
                Path.Write(writer);
                writer.WriteInt(FrontBound.ConnectionIndex);
                writer.WriteFloat(FrontBound.Position);
                writer.WriteInt(RearBound.ConnectionIndex);
                writer.WriteFloat(RearBound.Position);
                writer.WriteBool(Flipped);
            }
            StateBinaryWriter stateBinaryWriter = writer;
            Company company = Company;
            int num = company != null ? company.Id : 0;
            stateBinaryWriter.WriteByte((byte)num);
        }

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Captures every Path index between index1 and index2 inclusive, given in either order;
        /// excludeIndex1 skips the unsorted index1. Example: indices 0 to 2 where 0 and 1 share
        /// TrackPath P leave P at count 2 with AddUnit called once.
        /// </summary>
        protected void CaptureTrackPath(int index1, int index2, bool excludeIndex1 = false)
        {
            int index3 = index1;
            int index4 = index2;
            Helper.Sort(ref index3, ref index4);
            for (int index5 = index3; index5 <= index4; ++index5)
            {
                if (!excludeIndex1 || index5 != index1)
                {
                    TrackConnection trackConnection = Path[index5];
                    if (trackConnection != null)
                    {
                        TrackPath path = trackConnection.Path;
                        int num;
                        _capturedTrackPaths.TryGetValue(path, out num);
                        ++num;
                        if (num == 1)
                            path.AddUnit(this);
                        _capturedTrackPaths[path] = num;
                    }
                }
            }
        }

        protected virtual IObstacleDetector GetPlaceObstacleDetector()
        {
            return DefaultObstacleDetector.Current;
        }

        protected virtual void OnConnectionReached(TrackConnection connection)
        {
        }

        protected virtual void OnDetached()
        {
        }

        protected virtual void OnFlip()
        {
        }

        protected virtual void ReadIsAttached(StateBinaryReader reader)
        {
            IsAttached = reader.ReadBool();
        }

        /// <summary>
        /// Mirrors CaptureTrackPath: each connection lowers its path's count, and at zero the unit
        /// is removed from the path and the entry dropped.
        /// </summary>
        protected void ReleaseTrackPath(int index1, int index2, bool excludeIndex1 = false)
        {
            int index3 = index1;
            int index4 = index2;
            Helper.Sort(ref index3, ref index4);
            for (int index5 = index3; index5 <= index4; ++index5)
            {
                if (!excludeIndex1 || index5 != index1)
                {
                    TrackConnection trackConnection = Path[index5];
                    if (trackConnection != null)
                    {
                        TrackPath path = trackConnection.Path;
                        int num;
                        _capturedTrackPaths.TryGetValue(path, out num);
                        --num;
                        // A count below zero means the path had no count here; that case is only
                        // logged and the dictionary is left unchanged.
                        if (num == 0)
                        {
                            path.RemoveUnit(this);
                            _capturedTrackPaths.Remove(path);
                        }
                        else if (num > 0)
                            _capturedTrackPaths[path] = num;
                        else
                            UnityEngine.Debug.LogWarning("ReleaseTrackPath failure " + index1 + " " + index2);
                    }
                }
            }
        }

        protected void RestoreInternal(bool updatePosition)
        {
            if (updatePosition)
                UpdatePosition(false);
            CaptureTrackPath(FrontBound.ConnectionIndex, RearBound.ConnectionIndex);
        }

        /// <summary>
        /// Picks among the OuterConnections of the connection's InnerConnection, the first when
        /// SelectFirstConnection is set and a random one otherwise; null when there are none.
        /// </summary>
        protected virtual TrackConnection SelectNextConnection(TrackConnection connection)
        {
            List<TrackConnection> outerConnections = connection.InnerConnection.OuterConnections;
            if (outerConnections.Count == 0)
                return null;
            return !SelectFirstConnection ? outerConnections.Random() : outerConnections[0];
        }

        /// <summary>
        /// Picks among the connection's own OuterConnections in the same way and returns the chosen
        /// one's InnerConnection; null when there are none.
        /// </summary>
        protected virtual TrackConnection SelectPreviousConnection(TrackConnection connection)
        {
            List<TrackConnection> outerConnections = connection.OuterConnections;
            if (outerConnections.Count == 0)
                return null;
            return (SelectFirstConnection ? outerConnections[0] : outerConnections.Random()).InnerConnection;
        }

        /// <summary>
        /// Places each TrackUnitPoint by walking back from FrontBound, then sets RearBound Length
        /// behind the front. Points are visited in list order, reversed when Flipped, at a distance
        /// of Offset, or Length minus Offset when Flipped, and each travel covers only the gap from
        /// the previous point. Example: Length 10 with offsets 2 and 8 travels -2, then -6, then -2
        /// to reach the rear.
        /// </summary>
        protected void UpdatePosition(bool releaseTrackPath)
        {
            TrackPosition trackPosition1 = FrontBound;
            int index1 = RearBound.ConnectionIndex;
            float num1 = 0.0f;
            for (int index2 = 0; index2 < Points.Count; ++index2)
            {
                TrackUnitPoint point = Points[Flipped ? Points.Count - 1 - index2 : index2];
                float num2 = -(Flipped ? Length - point.Offset : point.Offset);
                TravelResult travelResult = WrappedTravel(trackPosition1, num2 - num1, true, null);
                trackPosition1 = travelResult.TrackPosition;
                num1 = num2;
                point.Position = trackPosition1.ToWorldPoint();
                // A point counts as clamped when its travel hit the end of track or its position
                // lies outside 0 to 1.
                point.Clamped = travelResult.Obstacle != null || trackPosition1.Position < 0.0 || trackPosition1.Position > 1.0;
            }
            TrackPosition trackPosition2 = WrappedTravel(trackPosition1, -Length - num1, true, null).TrackPosition;
            // Connections left behind are released from the old rear index up to but not including
            // the new one; a rear moving from index 1 to 3 releases 1 and 2.
            if (releaseTrackPath)
                ReleaseTrackPath(trackPosition2.ConnectionIndex, index1, true);
            RearBound = trackPosition2;
            Path.ShrinkRear(RearBound.ConnectionIndex);
            UpdateTransform();
        }

        protected virtual void UpdateTransform()
        {
        }

        /// <summary>
        /// The flag goes through a field because Travel reaches SelectConnection through
        /// IConnectionSelector, whose method has no such parameter.
        /// </summary>
        protected TravelResult WrappedTravel(
          TrackPosition trackPosition,
          float distance,
          bool resolveConnections,
          IObstacleDetector obstacleDetector)
        {
            _resolveConnections = resolveConnections;
            return TrackUnitHelper.Travel(trackPosition, distance, this, obstacleDetector);
        }

        protected virtual void WriteIsAttached(StateBinaryWriter writer)
        {
            writer.WriteBool(IsAttached);
        }

        private void DrawPathGizmos()
        {
            for (int index1 = 0; index1 < Path.Count; ++index1)
            {
                TrackConnection trackConnection = Path[index1 + Path.RearIndex];
                if (!(trackConnection.Track == null))
                {
                    Vector3 point1 = trackConnection.Evaluate(0.0f);
                    Vector3 point2 = trackConnection.Evaluate(1f);
                    Gizmos.color = Color.Lerp(Color.green, Color.red, index1 / (float)(Path.Count - 1));
                    Gizmos.DrawLine(point1, point2);
                    Gizmos.DrawWireCube(point1, Vector3.one / 10f);
                    Gizmos.DrawWireCube(point2, Vector3.one / 10f);
                }
            }
        }
    }
}

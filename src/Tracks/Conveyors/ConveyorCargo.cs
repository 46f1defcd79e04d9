/*
 * Moves items along chains of conveyor connections. Each cargo stores its connection and a
 * position from 0 to 1 along it. Cargo also sits in three linked lists. The master list is global,
 * with its head and tail held by ConveyorCargoManager, and Attach appends to it. The slave chain
 * uses one-directional NextSlave links. Obstacle links are read when scanning ahead. Scan measures
 * how far a cargo may advance before hitting the next cargo or the end of the chain, and Move then
 * advances it by a distance. Both use Travel, which walks across connections and records the first
 * junction it enters.
 */
namespace QuateRel.Tracks.Conveyors
{
    using System;
    using System.Diagnostics;
    using UnityEngine;

    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class ConveyorCargo : MonoBehaviour
    {
        /// <summary>
        /// Equals 0.2. Scan keeps a cargo's centre this far from the end of a chain, and
        /// ConveyorCargoHelper treats a cargo within this distance of the end as arrived.
        /// </summary>
        public const float HalfLength = Length / 2;

        public const float Length = 0.4f;

        public const float Speed = 0.5f;

        internal int Index;

        internal int MoveFrame = -1;

        internal MeshFilter MeshFilter;

        internal MeshRenderer MeshRenderer;

        /// <summary>
        /// The master links form a doubly linked list whose head and tail are stored as FirstMaster
        /// and LastMaster on the manager.
        /// </summary>
        internal ConveyorCargo NextMaster;

        internal ConveyorCargo NextObstacle;

        /// <summary>
        /// NextSlave is set on the previous cargo by RegisterAsSlave, so each cargo has at most one
        /// slave following it.
        /// </summary>
        internal ConveyorCargo NextSlave;

        internal ConveyorCargo PreviousMaster;

        /// <summary>
        /// These links are followed only when scanning ahead and when drawing gizmos. Nothing in
        /// this class assigns them.
        /// </summary>
        internal ConveyorCargo PreviousObstacle;

        internal ConveyorCargo PreviousSlave;

        ConveyorConnection _connection;

        float _connectionPosition;

        bool _isMaster;

        bool _isSlave;

        Item _item;

        public ConveyorConnection Connection
        {
            get
            {
                return _connection;
            }
            private set
            {
                _connection = value;
            }
        }

        public float ConnectionPosition
        {
            get
            {
                return _connectionPosition;
            }
            private set
            {
                _connectionPosition = value;
            }
        }

        public bool IsAttached { get; private set; }

        public Item Item
        {
            get
            {
                return _item;
            }
            set
            {
                // The mesh is swapped only when the item actually changes, and assigning null
                // clears the mesh.
                if (_item != value)
                {
                    _item = value;

                    MeshFilter.sharedMesh = _item?.Mesh;
                }
            }
        }

        /// <summary>
        /// A newly attached cargo always becomes a master and is added at the tail of the manager's
        /// master list. Attaching an already attached cargo throws before any state changes.
        /// </summary>
        public void Attach(ConveyorConnection connection, float connectionPosition)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (IsAttached)
            {
                throw new InvalidOperationException("Can't attach twice.");
            }

            IsAttached = true;
            _connection = connection;
            _connectionPosition = connectionPosition;
            _connection.Add(this);

            UpdateTransform();

            RegisterAsMaster();

            Manager<ConveyorCargoManager>.Current.MarkDirty(this);
        }

        /// <summary>
        /// Expects the cargo to be a slave and not a master, since the unregister and register
        /// calls each throw otherwise. TryConvertToMaster is the form that does not throw.
        /// </summary>
        public void ConvertToMaster()
        {
            UnregisterAsSlave();

            RegisterAsMaster();
        }

        public void ConvertToSlave(ConveyorCargo previous)
        {
            UnregisterAsMaster();

            RegisterAsSlave(previous);
        }

        /// <summary>
        /// NextSlave is promoted before this cargo unlinks itself. That promotion's
        /// UnregisterAsSlave clears this cargo's NextSlave, so the following cargo keeps moving on
        /// its own as a master. ConnectionPosition keeps its last value.
        /// </summary>
        public void Detach()
        {
            if (!IsAttached)
            {
                throw new InvalidOperationException("Can't detach twice.");
            }

            _connection.Remove(this);
            _connection = null;

            if (NextSlave != null)
            {
                NextSlave.ConvertToMaster();
            }
            
            if (_isSlave)
            {
                UnregisterAsSlave();
            }

            if (_isMaster)
            {
                UnregisterAsMaster();
            }

            IsAttached = false;
        }

        public void Flip()
        {
            // Both values are read before Detach, because Detach nulls _connection. The position
            // is mirrored onto the inner connection, so 0.3 becomes 0.7. Re-attaching makes the
            // cargo the last master.
            var connection = _connection.InnerConnection;
            var connectionPosition = 1 - _connectionPosition;

            Detach();
            Attach(connection, connectionPosition);
        }

        public Vector3 GetForward()
        {
            return _connection.EvaluateTangent(_connectionPosition);
        }

        public Vector3 GetPosition()
        {
            return _connection.Evaluate(_connectionPosition);
        }

        public void Move(float distance)
        {
            // Travel runs with scan false, so obstacles are ignored and it stops only at the end
            // of the chain. The caller is expected to have limited the distance with Scan.
            var (connection, connectionPosition, _, otherJunction, _) = Travel(_connection, _connectionPosition, distance, false);

            if (connection != _connection)
            {
                _connection.Remove(this);
                // A cargo that moves onto a new connection is placed first in that connection's
                // collection.
                connection.AddFirst(this);
            }

            _connection = connection;
            _connectionPosition = connectionPosition;

            if (otherJunction != null)
            {
                // Passing a junction switches its track, and any slave following this cargo
                // becomes a master.
                otherJunction.Track.Switch();

                if (NextSlave != null)
                {
                    NextSlave.ConvertToMaster();
                }
            }
        }

        /// <summary>
        /// Travels distance plus one cargo Length so that the gap needed ahead is included. It then
        /// subtracts Length if the path is blocked by a cargo, because centres must stay one Length
        /// apart, or HalfLength otherwise. For example, an obstacle 0.45 ahead gives 0.45 - 0.4 =
        /// 0.05. On a free path with distance 0.1, Travel returns 0.5, and 0.5 - 0.2 = 0.3 is
        /// clamped down to 0.1. The result is negative when an obstacle is already nearer than
        /// Length.
        /// </summary>
        public (float distance, ConveyorConnection otherJunction, ConveyorCargo blockedByCargo) Scan(float distance)
        {
            var (connection, connectionPosition, distanceFix, otherJunction, blockedByCargo) = Travel(_connection, _connectionPosition, distance + Length, true);

            if (blockedByCargo != null)
            {
                distanceFix -= Length;
            }
            else
            {
                distanceFix -= HalfLength;
            }

            if (distanceFix > distance)
            {
                distanceFix = distance;
            }

            return (distanceFix, otherJunction, blockedByCargo);
        }

        public void SetTint(Color? color = null, bool ignoreWhiteMode = false)
        {
            TintHelper.SetTint(MeshRenderer, color, ignoreWhiteMode);
        }

        public void TryConvertToMaster()
        {
            if (_isSlave)
            {
                UnregisterAsSlave();
            }

            if (!_isMaster)
            {
                RegisterAsMaster();
            }
        }

        /// <summary>
        /// The sphere colour marks the list head (green, no previous), the tail (red, no next) or a
        /// middle entry (yellow). The radius tells the three lists apart. Obstacle links are drawn
        /// only as arrows.
        /// </summary>
        protected void OnDrawGizmos()
        {
            void Draw(ConveyorCargo previous, ConveyorCargo current, ConveyorCargo next, float radius, bool draw, bool drawOrder)
            {
                if (draw)
                {
                    Gizmos.color = previous == null ? Color.green : next == null ? Color.red : Color.yellow;
                    Gizmos.DrawWireSphere(current.transform.position, radius);
                }

                if (drawOrder)
                {
                    if (previous != null)
                    {
                        Gizmos.color = Color.green;
                        GizmosUtils.DrawArrow(current.transform.position, previous.transform.position);
                    }

                    if (next != null)
                    {
                        Gizmos.color = Color.red;
                        GizmosUtils.DrawArrow(current.transform.position, next.transform.position);
                    }
                }
            }

            Draw(PreviousMaster, this, NextMaster, 0.15f, DebugSettings.MasterCargoes && _isMaster, DebugSettings.MasterCargoesOrder);
            Draw(PreviousSlave, this, NextSlave, 0.10f, DebugSettings.SlaveCargoes && _isSlave, DebugSettings.SlaveCargoesOrder);
            Draw(PreviousObstacle, this, NextObstacle, 0.05f, false, DebugSettings.ObstacleCargoesOrder);
        }

        /// <summary>
        /// Appends the cargo at the tail of the global master list. It becomes FirstMaster when the
        /// list is empty.
        /// </summary>
        void RegisterAsMaster()
        {
            if (_isMaster)
            {
                throw new InvalidOperationException("Can't register as master twice.");
            }

            _isMaster = true;

            var cargoManager = Manager<ConveyorCargoManager>.Current;
            var lastMaster = cargoManager.LastMaster;

            if (lastMaster != null)
            {
                lastMaster.NextMaster = this;
            }
            else
            {
                cargoManager.FirstMaster = this;
            }

            cargoManager.LastMaster = this;
            PreviousMaster = lastMaster;
            NextMaster = null;
        }

        /// <summary>
        /// Overwrites previous.NextSlave, so any slave already linked there loses its place in the
        /// chain.
        /// </summary>
        void RegisterAsSlave(ConveyorCargo previous)
        {
            if (previous == null)
            {
                throw new ArgumentNullException(nameof(previous));
            }

            if (_isSlave)
            {
                throw new InvalidOperationException("Can't register as slave twice.");
            }

            _isSlave = true;

            if (previous != null)
            {
                previous.NextSlave = this;
            }

            PreviousSlave = previous;
        }

        (ConveyorConnection connection, float connectionPosition, float distance, ConveyorConnection otherJunction, ConveyorCargo blockedByCargo) Travel(ConveyorConnection connection, float connectionPosition, float distance, bool scan)
        {
            float localDistance = distance;
            // On the starting connection the search begins with this cargo's own NextObstacle.
            // Each later connection starts from its FirstObstacle.
            var nextObstacle = NextObstacle;
            ConveyorConnection otherJunction = null;
            ConveyorCargo blockedByCargo = null;
            var found = false;

            while (true)
            {
                var length = connection.Length;
                var nextConnectionPosition = connectionPosition + localDistance / length;

                if (scan && nextObstacle != null)
                {
                    var obstacleConnectionPosition = nextObstacle._connectionPosition;

                    if (nextConnectionPosition > obstacleConnectionPosition)
                    {
                        nextConnectionPosition = obstacleConnectionPosition;
                        blockedByCargo = nextObstacle;
                        found = true;
                    }
                }

                if (nextConnectionPosition <= 1)
                {
                    localDistance -= (nextConnectionPosition - connectionPosition) * length;
                    connectionPosition = nextConnectionPosition;
                    break;
                }

                nextConnectionPosition = 1;
                localDistance -= (nextConnectionPosition - connectionPosition) * length;
                connectionPosition = nextConnectionPosition;

                var nextConnection = connection.NextConnection;

                if (nextConnection == null || !nextConnection.IsStart)
                {
                    found = true;
                    break;
                }

                // Only the first junction entered is reported.
                if (nextConnection.IsJunction && otherJunction == null)
                {
                    otherJunction = nextConnection;
                }

                connection = nextConnection;
                connectionPosition = 0;
                nextObstacle = connection.FirstObstacle;
            }

            // When stopped by an obstacle or by the chain's end, the distance actually covered is
            // returned. Otherwise the requested distance is returned unchanged.
            if (found)
            {
                distance -= localDistance;
            }

            return (connection, connectionPosition, distance, otherJunction, blockedByCargo);
        }

        /// <summary>
        /// Unlinks the cargo from the doubly linked master list, moving the manager's head or tail
        /// when the cargo was at either end.
        /// </summary>
        void UnregisterAsMaster()
        {
            if (!_isMaster)
            {
                throw new InvalidOperationException("Can't unregister as master twice.");
            }

            _isMaster = false;

            var cargoManager = Manager<ConveyorCargoManager>.Current;

            if (PreviousMaster != null)
            {
                PreviousMaster.NextMaster = NextMaster;
            }
            else
            {
                cargoManager.FirstMaster = NextMaster;
            }

            if (NextMaster != null)
            {
                NextMaster.PreviousMaster = PreviousMaster;
            }
            else
            {
                cargoManager.LastMaster = PreviousMaster;
            }

            PreviousMaster = null;
            NextMaster = null;
        }

        /// <summary>
        /// Clears only the link from the previous cargo. This cargo's own NextSlave is left in
        /// place.
        /// </summary>
        void UnregisterAsSlave()
        {
            if (!_isSlave)
            {
                throw new InvalidOperationException("Can't unregister as slave twice.");
            }

            _isSlave = false;

            if (PreviousSlave != null)
            {
                PreviousSlave.NextSlave = null;
            }

            PreviousSlave = null;
        }

        void UpdateTransform()
        {
            // Sets the local position and rotation, so the result is relative to the cargo's
            // parent transform.
            transform.localPosition = GetPosition();
            transform.localRotation = Quaternion.LookRotation(GetForward());
        }

        /// <summary>
        /// The Conditional attribute drops calls from builds without UNITY_EDITOR. Validate checks
        /// that the cargo is detached and unlinked from all three lists, and throws naming the
        /// first member still set.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        void Validate()
        {
            if (IsAttached)
            {
                throw new InvalidOperationException(nameof(IsAttached));
            }

            if (PreviousMaster != null)
            {
                throw new InvalidOperationException(nameof(PreviousMaster));
            }

            if (NextMaster != null)
            {
                throw new InvalidOperationException(nameof(NextMaster));
            }

            if (_isMaster)
            {
                throw new InvalidOperationException(nameof(_isMaster));
            }

            if (PreviousSlave != null)
            {
                throw new InvalidOperationException(nameof(PreviousSlave));
            }

            if (NextSlave != null)
            {
                throw new InvalidOperationException(nameof(NextSlave));
            }

            if (_isSlave)
            {
                throw new InvalidOperationException(nameof(_isSlave));
            }

            if (PreviousObstacle != null)
            {
                throw new InvalidOperationException(nameof(PreviousObstacle));
            }

            if (NextObstacle != null)
            {
                throw new InvalidOperationException(nameof(NextObstacle));
            }
        }
    }
}

/*
 * Base for buildings that move items between the conveyor connections listed in SpawnConnections.
 * Saving stores each connection as a surrogate. Loading keeps the surrogates until OnRestored,
 * which resolves them back into live connections and discards them, so connections are usable only
 * after restore. Subclasses react to new connections through OnSpawnConnectionsChanged.
 */
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Buildings
{
    public class ConveyorOperator : Building
    {
        private TrackConnection[] _spawnConnections;

        /// <summary>
        /// Holds the connection surrogates between Read and OnRestored; null at other times.
        /// </summary>
        private Surrogate _surrogate;

        public TrackConnection[] SpawnConnections
        {
            get => _spawnConnections;

            set
            {
                _spawnConnections = value;
                // The setter notifies subclasses, but OnRestored writes the field directly, so no
                // notification fires on load.
                OnSpawnConnectionsChanged();
            }
        }

        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();

            if (DebugSettings.ConveyorOperatorSpawnConnections && SpawnConnections != null)
            {
                Gizmos.color = Color.yellow;
                foreach (var spawnConnection in SpawnConnections)
                {
                    GizmosUtils.DrawArrow(spawnConnection.Position, spawnConnection.InnerConnection.Position);
                }
            }
        }

        protected internal override void OnRestored()
        {
            base.OnRestored();

            // Requires Read to have set _surrogate first.
            _spawnConnections = new TrackConnection[_surrogate.SpawnConnections.Length];

            for (var index = 0; index < _spawnConnections.Length; index++)
            {
                _spawnConnections[index] =
                    TrackConnectionSurrogate.FindTrackConnection(_surrogate.SpawnConnections[index], false);
            }

            _surrogate = null;
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            var connectionsLength = reader.ReadInt();
            var connections = new TrackConnectionSurrogate[connectionsLength];

            for (var index = 0; index < connectionsLength; index++)
            {
                connections[index] = reader.ReadTrackConnectionSurrogate();
            }

            _surrogate = new Surrogate
            {
                SpawnConnections = connections
            };
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            // SpawnConnections must be set before saving; the length prefix lets Read size its
            // array.
            writer.WriteInt(SpawnConnections.Length);

            for (var index = 0; index < SpawnConnections.Length; index++)
            {
                writer.WriteTrackConnectionSurrogate(TrackConnectionSurrogate.FromTrackConnection(
                    SpawnConnections[index]));
            }
        }

        /// <summary>
        /// Hook called after each assignment through the setter; it does nothing by default.
        /// </summary>
        protected virtual void OnSpawnConnectionsChanged()
        {
        }

        private class Surrogate
        {
            public TrackConnectionSurrogate[] SpawnConnections { get; set; }
        }
    }
}

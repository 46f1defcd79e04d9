using System;
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Conveyors
{
    /// <summary>
    /// Represents the conveyor track object.
    /// </summary>
    public class Conveyor : Track
    {
        /// <summary>
        /// Set from the type in Initialize; the input and output lists exist only when this flag is
        /// true.
        /// </summary>
        internal bool IsJunction;

        private bool _ignoreWhiteMode;
        private int _inputOffset;
        private System.Collections.Generic.List<ConveyorConnection> _inputs;
        private int _outputOffset;
        private System.Collections.Generic.List<ConveyorConnection> _outputs;
        [SerializeField] private double _priceMultiplier;
        /// <summary>
        /// Null means no tint; the value is kept so that belts rebuilt later get the same tint.
        /// </summary>
        private Nullable<UnityEngine.Color> _tintColor;
        [SerializeField] private ConveyorType _type;
        [SerializeField] private bool _withEmbankment;

        /// <summary>
        /// Gets the maximum length of the conveyor.
        /// </summary>
        /// <value>
        /// The length of the conveyor.
        /// </value>
        public int MaxLength => SharedData.MaxLength;

        /// <summary>
        /// Gets or sets the price multiplier.
        /// </summary>
        /// <value>The price multiplier.</value>
        public override double PriceMultiplier
        {
            get => _priceMultiplier;
            set => _priceMultiplier = value;
        }

        /// <summary>
        /// Gets or sets the shared data of this instance.
        /// </summary>
        /// <value>The shared data.</value>
        public new ConveyorSharedData SharedData
        {
            get => (ConveyorSharedData)_sharedData;
            set => _sharedData = value;
        }

        /// <summary>
        /// Gets or sets the type of the conveyor.
        /// The type is used to initialize <see cref="Track.Curves" /> and
        /// to set the correct mesh.
        /// </summary>
        /// <value>
        /// The type of the conveyor.
        /// </value>
        public ConveyorType Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to build with or without
        /// an embankment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if with embankment; otherwise, <c>false</c>.
        /// </value>
        public bool WithEmbankment
        {
            get => _withEmbankment;
            set => _withEmbankment = value;
        }

        /// <summary>
        /// Adds the belt - a game object with the specified mesh and material -
        /// to the conveyor instance.
        /// </summary>
        /// <param name="mesh">The mesh.</param>
        public void AddBelt(UnityEngine.Mesh mesh)
        {
            var beltGameObject = new UnityEngine.GameObject("Belt");
            beltGameObject.transform.SetParent(transform, false);
            beltGameObject.AddComponent<UnityEngine.MeshFilter>().sharedMesh = mesh;
            var meshRenderer = beltGameObject.AddComponent<UnityEngine.MeshRenderer>();
            meshRenderer.material = R.Materials.ConveyorBeltMaterial;
        }

        /// <summary>
        /// Gets the connection by the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        public new ConveyorConnection GetConnection(int index) => (ConveyorConnection)base.GetConnection(index);

        /// <summary>
        /// Initializes this instance. Do not use this method up until
        /// if the instance has all the connections set.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Belts are refreshed before the junction lists are created; InvalidateBelts does not
            // use those lists.
            InvalidateBelts();
            // Only T and X junctions route cargo, and only they may be driven through OnUpdate.
            IsJunction = _type == ConveyorType.TJunction || _type == ConveyorType.XJunction;

            if (IsJunction)
            {
                _inputs = new System.Collections.Generic.List<ConveyorConnection>();
                _outputs = new System.Collections.Generic.List<ConveyorConnection>();
            }
        }

        /// <summary>
        /// Draws this instance in editor debug mode.
        /// </summary>
        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();

            // Non-junctions leave _inputs null, so the null check keeps debug drawing working for
            // plain conveyors.
            if (DebugSettings.ConveyorNextConnections && _inputs != null)
            {
                UnityEngine.Gizmos.color = UnityEngine.Color.blue;
                foreach (var input in _inputs)
                {
                    if (input.NextConnection != null)
                    {
                        GizmosUtils.DrawArrow(input.Evaluate(0f) + UnityEngine.Vector3.up, input.NextConnection.InnerConnection.Evaluate(0f) + UnityEngine.Vector3.up);
                    }
                }
            }

            if (DebugSettings.ConveyorInputsOutputs && _inputs != null && _outputs != null)
            {
                UnityEngine.Gizmos.color = UnityEngine.Color.green;
                foreach (var input in _inputs)
                {
                    GizmosUtils.DrawArrow(input.Evaluate(0f) + UnityEngine.Vector3.up, input.Evaluate(1f) + UnityEngine.Vector3.up);
                }

                UnityEngine.Gizmos.color = UnityEngine.Color.red;
                foreach (var output in _outputs)
                {
                    GizmosUtils.DrawArrow(output.Evaluate(0f) + UnityEngine.Vector3.up, output.Evaluate(1f) + UnityEngine.Vector3.up);
                }
            }
        }

        /// <summary>
        /// Called when a path is flipped.
        /// </summary>
        public override void OnPathFlipped()
        {
            base.OnPathFlipped();

            InvalidateBelts();
            InvalidateConnections();

            for (int i = 0; i < ConnectionCount; i++)
            {
                var connection = GetConnection(i);
                // Cargo is walked only on end connections, which avoids flipping the same cargo
                // twice through both ends of one path.
                if (!connection.IsStart)
                {
                    // Flip all cargos
                    var cargo = connection.FirstObstacle;
                    while (cargo != null)
                    {
                        // The next item is read before Flip, because flipping can move the cargo
                        // to another chain.
                        var next = cargo.NextObstacle;
                        cargo.Flip();

                        cargo = next;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the instance is removing from the world.
        /// </summary>
        public override void OnRemoving()
        {
            for (int i = 0; i < ConnectionCount; i++)
            {
                var connection = GetConnection(i);

                var cargo = connection.FirstObstacle;
                while (cargo != null)
                {
                    // The next item is captured before Despawn, which may unlink the current
                    // cargo.
                    var next = cargo.NextObstacle;
                    Manager<ConveyorCargoManager>.Current.Despawn(cargo);

                    cargo = next;
                }
            }

            // Cargo is despawned before the base removal, while the connections still reference
            // it.
            base.OnRemoving();
        }

        /// <summary>
        /// Called every update.
        /// </summary>
        public void OnUpdate()
        {
            // Throwing here also stops SwitchInternal from reading the null input and output lists
            // of a plain conveyor.
            if (!IsJunction)
            {
                throw new InvalidOperationException("The non-junction conveyor should not be updated.");
            }

            SwitchInternal();
        }

        /// <summary>
        /// Removes the instance from the game world.
        /// </summary>
        /// <param name="destroy">if set to <c>true</c> destroy the instance.</param>
        public override void Remove(bool destroy = true)
        {
            if (IsBuilt)
            {
                // Only a built conveyor was registered in OnBuiltOrRestored, so unbuilt previews
                // skip the unregister.
                LazyManager<ConveyorManager>.Current.UnregisterConveyor(this);
            }

            base.Remove(destroy);
        }

        /// <summary>
        /// Removes the belts.
        /// </summary>
        public void RemoveBelts() => transform.Clear(true);

        /// <summary>
        /// Sets the color of the belt.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="color">The color.</param>
        public void SetBeltTint(TrackPath path, UnityEngine.Color? color = null) => InvalidateBelt(path, color, false);

        /// <summary>
        /// Sets the type of the conveyor.
        /// </summary>
        /// <param name="conveyorType">The conveyor type.</param>
        /// <param name="withEmbankment">if set to <c>true</c> with embankment.</param>
        public void SetType(ConveyorType conveyorType, bool withEmbankment)
        {
            // The type fixes the curves and connections, so it cannot change after building.
            ThrowIfBuilt(nameof(SetType));
            SharedData.SetType(this, conveyorType, withEmbankment);
        }

        /// <summary>
        /// Switches this instance. For junction conveyor only.
        /// </summary>
        public void Switch()
        {
            // Rotating both offsets makes the next routing pass start with a different input and
            // output. For example, with 3 inputs an offset of 4 starts at input 1.
            _inputOffset++;
            _outputOffset++;

            // Check for updated next connection of inputs.
            SwitchInternal();
        }

        /// <summary>
        /// Called when the instance is built or restored.
        /// </summary>
        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();
            LazyManager<ConveyorManager>.Current.RegisterConveyor(this);
        }

        /// <summary>
        /// Reads the instance from the specified reader.
        /// </summary>
        /// <param name="reader">The reader used to read the data from.</param>
        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);

            var conveyorType = (ConveyorType)reader.ReadInt();
            var withEmbankment = reader.ReadBool();
            // An unknown type in the saved data leaves the conveyor untyped instead of calling
            // SetType with it.
            if (conveyorType != ConveyorType.Unknown)
            {
                SetType(conveyorType, withEmbankment);
            }
        }

        /// <summary>
        /// Sets the position and id of the instance and restores this.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="id">The identifier.</param>
        protected internal override void Restore(Xyz position, int id)
        {
            base.Restore(position, id);

            // Connections between this conveyor's own paths are rebuilt on restore, in the same
            // way as in OnBuilt.
            ConnectToSelf();
        }

        /// <summary>
        /// Writes the instance to the specified writer.
        /// </summary>
        /// <param name="writer">The writer used to write the data to.</param>
        protected internal override void Write(StateBinaryWriter writer)
        {
            // The field order here must match Read: the base data, then the type as an int, then
            // the embankment flag.
            base.Write(writer);
            writer.WriteInt((int)Type);
            writer.WriteBool(WithEmbankment);
        }

        /// <summary>
        /// Creates a new connection.
        /// </summary>
        protected override TrackConnection CreateConnection() => new ConveyorConnection();

        /// <summary>
        /// Gets the joints of this instance.
        /// </summary>
        /// <param name="result">The result.</param>
        protected override void GetJoints(System.Collections.Generic.List<TrackJoint> result)
        {
            SharedData.GetJoints(this, result);
        }

        /// <summary>
        /// Called when the instance is built.
        /// </summary>
        protected override void OnBuilt()
        {
            base.OnBuilt();
            // Self-connections must exist before belts and routing are computed; ConnectToSelf
            // also calls OnConnected for each pair it joins.
            ConnectToSelf();
            InvalidateBelts();
        }

        /// <summary>
        /// Called when the instance is connected.
        /// </summary>
        protected override void OnConnected()
        {
            InvalidateConnections();
            InvalidateBelts();
        }

        /// <summary>
        /// Called when the instance is disconnected.
        /// </summary>
        protected override void OnDisconnected()
        {
            InvalidateConnections();
        }

        /// <summary>
        /// Releases the activated instance back to the pool.
        /// </summary>
        protected override void Release()
        {
            LazyManager<ConveyorManager>.Current.Release(this);
        }

        /// <summary>
        /// Sets the tint color.
        /// </summary>
        /// <param name="color">The color.</param>
        protected override void SetTintInternal(UnityEngine.Color? color, bool ignoreWhiteMode)
        {
            // Save the white mode handling for all the belts.
            _tintColor = color;
            _ignoreWhiteMode = ignoreWhiteMode;

            // The tint is stored before the belts are refreshed, because InvalidateBelts reads the
            // stored values.
            SetTint(GetComponent<UnityEngine.Renderer>(), color, false);
            InvalidateBelts();
        }

        private void ConnectToSelf()
        {
            for (int i = 0; i < ConnectionCount; i++)
            {
                var firstConnection = GetConnection(i);

                for (int j = i + 1; j < ConnectionCount; j++)
                {
                    var secondConnection = GetConnection(j);

                    // Make a connection if it's a different path and two connections are close.
                    if (firstConnection.Path != secondConnection.Path && UnityEngine.Vector3.Distance(firstConnection.Position, secondConnection.Position) <= 0.01f)
                    {
                        firstConnection.OuterConnections.Add(secondConnection);
                        secondConnection.OuterConnections.Add(firstConnection);

                        OnConnected();
                    }
                }
            }
        }

        private UnityEngine.Transform GetBeltTransform(TrackPath path)
        {
            var index = path.Index;
            // Returns null when no belt child exists for the path; InvalidateBelt then fails on
            // GetComponent, so the belts must be added before any belt refresh.
            if (index < 0 || index >= transform.childCount)
            {
                return null;
            }

            return transform.GetChild(index);
        }

        private void InvalidateBelt(TrackPath path, UnityEngine.Color? tintColor, bool ignoreWhiteMode)
        {
            // A flipped path scrolls the belt backwards at the same speed of 0.3, which gives a
            // separate cached material for each sign.
            var speed = 0.3f * (path.IsFlipped ? -1 : 1);
            var renderer = GetBeltTransform(path).GetComponent<UnityEngine.Renderer>();
            renderer.sharedMaterial = LazyManager<ConveyorBeltMaterialManager>.Current.Get(speed, tintColor, ignoreWhiteMode);
        }

        private void InvalidateBelts()
        {
            for (int i = 0; i < PathCount; i++)
            {
                InvalidateBelt(GetPath(i), _tintColor, _ignoreWhiteMode);
            }
        }

        private void InvalidateConnections()
        {
            LazyManager<DirectionWarningIndicatorManager>.Current.MarkDirty(this);

            // Get the next connection from the given one.
            ConveyorConnection GetNextConnection(ConveyorConnection connection)
            {
                // Check there is only one outer connection.
                var innerConnection = connection.InnerConnection;
                // A connection gets a fixed next step only when the link is one-to-one on both
                // sides; any branching leaves it null, to be set by the switching logic.
                if (innerConnection.OuterConnectionCount == 1)
                {
                    var nextConnection = innerConnection.GetOuterConnection(0);
                    if (nextConnection.OuterConnectionCount == 1)
                    {
                        return nextConnection;
                    }
                }

                return null;
            }

            for (int i = 0; i < ConnectionCount; i++)
            {
                var connection = GetConnection(i);
                connection.NextConnection = GetNextConnection(connection);
                // The junction flag is reset on all connections and then set again below only for
                // outputs.
                connection.IsJunction = false;
            }

            if (IsJunction)
            {
                _inputs.Clear();
                _outputs.Clear();

                for (int i = 0; i < ConnectionCount; i++)
                {
                    var firstConnection = GetConnection(i);
                    if (!firstConnection.IsStart)
                    {
                        continue;
                    }

                    // Check the first outer connection belongs to this junction.
                    var firstTrack = firstConnection.Track;
                    // An end whose first outer link leads back into this same conveyor feeds
                    // another path of the junction, so it counts as an output.
                    if (firstConnection.OuterConnectionCount > 0 && firstConnection.GetOuterConnection(0).Track == firstTrack)
                    {
                        firstConnection.IsJunction = true;
                        _outputs.Add(firstConnection);
                    }

                    // Check the opposite.
                    var innerConnection = firstConnection.InnerConnection;
                    // Cargo arrives along this path when its inner end links back into this same
                    // conveyor, so the path counts as an input.
                    if (innerConnection.OuterConnectionCount > 0 && innerConnection.GetOuterConnection(0).Track == firstTrack)
                    {
                        _inputs.Add(firstConnection);
                    }
                }
            }
        }

        private void SwitchInternal()
        {
            var inputCount = _inputs.Count;
            var outputCount = _outputs.Count;
            // Without at least one input and one output there is nothing to route, and the modulo
            // below would divide by zero.
            if (inputCount == 0 || outputCount == 0)
            {
                return;
            }

            var pickedInput = false;
            for (int i = 0; i < inputCount; i++)
            {
                var input = _inputs[(i + _inputOffset) % inputCount];
                // Only the first input in rotated order that holds cargo gets a route; every other
                // input is cleared and so waits.
                if (!(!pickedInput && input.FirstObstacle != null))
                {
                    input.NextConnection = null;
                    continue;
                }

                // Pick the output by the furthest obstacle position.
                ConveyorConnection highestPriorityOutput = null;
                var highestPriority = float.MinValue;
                for (int j = 0; j < outputCount; j++)
                {
                    var output = _outputs[(j + _outputOffset) % outputCount];
                    var firstObstacle = output.FirstObstacle;
                    // An empty output counts as 1, the highest position, so it wins over any
                    // occupied output; among equal priorities the first in rotated order is kept.
                    var priority = firstObstacle != null ? firstObstacle.ConnectionPosition : 1f;

                    if (priority > highestPriority)
                    {
                        highestPriorityOutput = output;
                        highestPriority = priority;
                    }
                }

                input.NextConnection = highestPriorityOutput;
                pickedInput = true;
            }
        }
    }
}

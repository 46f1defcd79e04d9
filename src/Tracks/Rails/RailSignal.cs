/*
 * Represents a signal attached to one rail connection. Build or Restore parents it to the
 * connection's track, positions it and registers it as the connection's signal; Remove clears that
 * link. On Start and every Update it asks the subclass for its state, and it swaps mesh, collider
 * and direction material only when the state changed. State and open queries share one static
 * visited set that is cleared at each top-level call and handed to the subclass evaluation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tools.Remover;

namespace QuateRel.Tracks.Rails {
[SchemaVersion(1)]
public abstract class RailSignal : MonoBehaviour, IRemoverTarget {
    protected MeshCollider MeshCollider;
    protected MeshFilter MeshFilter;
    protected MeshRenderer MeshRenderer;
    private MeshRenderer _directionMeshRenderer;
    [SerializeField] private RailSignalSharedData _sharedData;
    /// <summary>
    /// Nullable so that the first InvalidateState always applies a mesh.
    /// </summary>
    private RailSignalState? _state;

    /// <summary>
    /// -1 means not yet stamped. Build stamps world time only in that case, so a time read from a
    /// save survives; Restore never stamps.
    /// </summary>
    public float BuildTime { get; internal set; } = -1;

    public RailConnection Connection { get; private set; }

    public bool IsBuilt { get; private set; }

    public abstract DisplayString TypeDisplayName { get; }
    public abstract DisplayString TypeInfo { get; }
    public abstract int TypeOrder { get; }

    public RailSignalSharedData SharedData {
        get => _sharedData;
        set => _sharedData = value;
    }

    public void Build(RailConnection connection) {
        BuildInternal(connection);
        if (BuildTime < 0) {
            BuildTime = LazyManager<TimeManager>.Current.WorldTime;
        }
    }

    public RailSignalState GetState() {
        // The set is static and cleared here, so calling GetState or IsOpen from inside another
        // signal's evaluation would wipe the set in use; nested evaluation has to use the set it
        // was given.
        VisitedSignals.Clear();
        return GetStateInternal(VisitedSignals);
    }

    public void Hide() {
        MeshRenderer.enabled = false;
        _directionMeshRenderer.enabled = false;
    }

    public virtual void Invalidate() { }

    public bool IsOpen(Train train) {
        VisitedSignals.Clear();
        return IsOpenInternal(VisitedSignals, train);
    }

    public virtual void OnDrawGizmos() {
        if (DebugSettings.RailSignalConnections) {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, Connection.Evaluate(0));
        }

        // Draws one 0.1 cube per unit of block value, stacked 0.2 apart starting 0.2 above the
        // collider top, blue for negative values and red otherwise; a value of -3 gives three blue
        // cubes.
        if (DebugSettings.RailSignalValues && Connection != null) {
            var blockValue = Connection.GetBlockValue();
            Gizmos.color = blockValue < 0 ? Color.blue : Color.red;
            blockValue = Mathf.Abs(blockValue);
            var maxY = MeshCollider.bounds.max.y + 0.2f;
            for (var i = 0; i < blockValue; i++) {
                Gizmos.DrawCube(
                    transform.position.WithY(maxY + i * 2 * 0.1f, true),
                    new Vector3(0.1f, 0.1f, 0.1f));
            }
        }
    }

    public abstract RailSignalState GetStateInternal(HashSet<RailSignal> visitedSignals);
    public abstract bool IsOpenInternal(HashSet<RailSignal> visitedSignals, Train train);

    public void Place(RailConnection connection) {
        if (connection == null) {
            throw new ArgumentNullException(nameof(connection));
        }

        Connection = connection;
        transform.position = connection.GetSignalPosition();
        transform.rotation = connection.GetSignalRotation();
        // Places the direction marker 0.25 units past the midpoint, given as a fraction of length:
        // a length of 2 gives (1 + 0.25) / 2 = 0.625.
        _directionMeshRenderer.transform.position =
            connection.Evaluate((connection.Length / 2 + 0.25f) / connection.Length);
        _directionMeshRenderer.transform.forward = connection.EvaluateTangent(0.5f);
    }

    public void Remove() {
        Connection.Signal = null;
        IsBuilt = false;
    }

    public void Restore(RailConnection connection) {
        BuildInternal(connection);
    }

    public void SetTint(Color? color, bool ignoreWhiteMode = false) {
        TintHelper.SetTint(MeshRenderer, color, ignoreWhiteMode);
    }

    public void Show() {
        MeshRenderer.enabled = true;
        _directionMeshRenderer.enabled = true;
    }

    protected void Awake() {
        // Requires a child named Direction with a MeshRenderer, which Show, Hide, Place and
        // InvalidateState all use.
        _directionMeshRenderer =
            transform.Find("Direction").GetComponent<MeshRenderer>();
        MeshFilter = GetComponent<MeshFilter>();
        MeshRenderer = GetComponent<MeshRenderer>();
        MeshCollider = GetComponent<MeshCollider>();
    }

    protected void Start() {
        InvalidateState();
    }

    protected void Update() {
        InvalidateState();
    }

    protected abstract Material GetDirectionMaterial(RailSignalState state);
    protected abstract Mesh GetMesh(RailSignalState state);

    private void BuildInternal(RailConnection connection) {
        if (connection == null) {
            throw new ArgumentNullException(nameof(connection));
        }

        transform.SetParent(connection.Track.transform);
        Place(connection);
        connection.Signal = this;
        IsBuilt = true;
    }

    private void InvalidateState() {
        var state = GetState();
        if (_state == state) {
            return;
        }

        _state = state;
        var mesh = GetMesh(state);
        MeshFilter.sharedMesh = mesh;
        MeshCollider.sharedMesh = mesh;
        _directionMeshRenderer.sharedMaterial = GetDirectionMaterial(state);
    }

    public virtual void Write(StateBinaryWriter writer) {
        writer.WriteFloat(BuildTime);
    }

    public virtual void Read(StateBinaryReader reader) {
        // Saves older than schema version 1 carry no build time, leaving it at -1.
        if (SchemaVersion<RailSignal>.AtLeast(1)) {
            BuildTime = reader.ReadFloat();
        }
    }

    private static HashSet<RailSignal> VisitedSignals { get; } = new HashSet<RailSignal>();
}
}

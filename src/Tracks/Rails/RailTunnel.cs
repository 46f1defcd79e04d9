/*
 * Models a rail tunnel whose type picks its mesh and size through the shared data; the type is
 * saved as an int after the base record.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Rails {
public class RailTunnel : TrackTunnel {
    [SerializeField] private TrackTunnelType _type;

    public RailTunnelSharedData SharedData {
        get => (RailTunnelSharedData) _sharedData;
        set => _sharedData = value;
    }

    public TrackTunnelType Type {
        get => _type;
        set => _type = value;
    }

    public void SetType(TrackTunnelType type) {
        ThrowIfBuilt(nameof(SetType));
        SharedData.SetType(this, type);
    }

    protected internal override void Read(StateBinaryReader reader) {
        base.Read(reader);
        var type = (TrackTunnelType) reader.ReadInt();
        // SetType throws once the tunnel is built, so Read has to run before the tunnel is built.
        SetType(type);
    }

    protected internal override void Write(StateBinaryWriter writer) {
        base.Write(writer);
        writer.WriteInt((int) Type);
    }
}
}

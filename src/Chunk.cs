/*
 * Describes one square block of world cells with its land and water renderers and a decorated
 * flag, which is the only field saved or loaded.
 */
using System.Diagnostics.CodeAnalysis;
using QuateRel.Serialization;

namespace QuateRel;

public class Chunk
{
    public bool Decorated;

    public int Version;

    public readonly Xz Min;

    public readonly Xz Max;

    public ChunkRenderer? Land;

    public ChunkRenderer? Water;

    public bool PendingFirstRender;

    public Chunk(Xz chunkKey)
    {
        // Min is the key scaled by 10 and Max adds 9, so the bounds are inclusive; key (2,3) spans
        // cells (20,30) through (29,39).
        Min = chunkKey * 10;
        Max = Min + new Xz(9);
        PendingFirstRender = true;
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    public void Read(StateBinaryReader reader)
    {
        Decorated = reader.ReadBool();
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    public void Write(StateBinaryWriter writer)
    {
        writer.WriteBool(Decorated);
    }
}

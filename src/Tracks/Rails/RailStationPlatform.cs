/*
 * Describes one station platform strip: body and optional cap meshes, decorations placed along it,
 * mirroring and an offset. Width is clamped to zero or more, and SetDecorations replaces the whole
 * decoration list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Rails {
public class RailStationPlatform {
    private readonly List<Mesh> _decorations = new List<Mesh>();
    private int _width;

    public Mesh Cap1Mesh { get; set; }
    public Mesh Cap2Mesh { get; set; }
    public ImmutableList<Mesh> Decorations => _decorations.ToImmutableList();
    public Mesh Mesh { get; set; }
    public bool Mirror { get; set; }
    public Vector3 Offset { get; set; }

    public int Width {
        get => _width;
        set => _width = Mathf.Max(value, 0);
    }

    public void SetDecorations(IList<Mesh> decorations) {
        _decorations.Clear();
        _decorations.AddRange(decorations);
    }
}
}

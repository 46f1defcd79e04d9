/*
 * Tunnel flags where InOut (3) equals In | Out; Empty aliases Default (0).
 */
using System;

namespace QuateRel.Tracks;

[Flags]
public enum TrackTunnelType
{
    Default,
    In,
    Out,
    InOut,
    Empty = Default
}

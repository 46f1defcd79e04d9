/*
 * Bridge part kinds: Body, Span and Pier, valued 0 to 2.
 */
using System;

namespace QuateRel.Tracks;

public enum TrackBridgeType
{
    Body,
    Span,
    Pier
}

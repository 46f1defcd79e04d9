/*
 * Track builder modes; Build and Normal are aliases of Default (0).
 */
namespace QuateRel.Tools.TrackBuilder;

public enum TrackBuilderToolMode
{
    Default,
    Bridge,
    Tunnel,
    Build = Default,
    Normal = Default
}

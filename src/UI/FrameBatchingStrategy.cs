/*
 * Frame batching choices, ControlledByFrame being 0 and the default.
 */
namespace QuateRel.UI;

public enum FrameBatchingStrategy
{
    ControlledByFrame,
    AlwaysBreak,
    NeverBreak
}

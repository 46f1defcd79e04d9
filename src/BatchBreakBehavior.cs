/// <summary>
/// Lists three batch break choices, declared in the global namespace.
/// </summary>
public enum BatchBreakBehavior
{
    DoNotBreak,
    BreakBefore,
    BreakAfter,
}

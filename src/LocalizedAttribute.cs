using System;

namespace QuateRel
{
    /// <summary>
    /// Marks a string property or parameter that takes text already translated for the player,
    /// such as a DisplayString, rather than a key or a fixed literal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class LocalizedAttribute : Attribute
    {
    }
}

using System;

namespace QuateRel.Utils
{
    /// <summary>
    /// Marks a serialized enum field whose values are bit flags, so any combination of them may
    /// be set rather than a single value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumFlagAttribute : Attribute
    {
    }
}

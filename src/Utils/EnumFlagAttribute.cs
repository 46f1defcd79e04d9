using System;
using UnityEngine;

namespace QuateRel.Utils
{
    /// <summary>
    /// Marks a serialized enum field whose values are bit flags, so the inspector lets any
    /// combination of them be set rather than a single value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumFlagAttribute : PropertyAttribute
    {
    }
}

using System;

namespace QuateRel.Utils
{
    /// <summary>
    /// Marks a component type that the generated resource container R leaves out: it is never
    /// loaded as a resource of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class HideFromRAttribute : Attribute
    {
    }
}

/*
 * Guard checks that throw instead of returning: one rejects a generic type argument that is not an
 * enum, the other fails when the object already has a component of type T, which GetComponent also
 * matches for subclasses.
 */
using System;
using UnityEngine;

namespace QuateRel
{
    public static class ExceptionHelper
    {
        public static void ThrowIfNotEnum<T>()
            where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enum.");
            }
        }

        public static void ThrowIfComponentAlreadyAdded<T>(GameObject target) where T : Component
        {
            if (target.GetComponent<T>() != null)
            {
                throw new InvalidOperationException($"Component <b>{typeof(T).Name}</b> is already added to target <b>{target.name}</b>.");
            }
        }
    }
}

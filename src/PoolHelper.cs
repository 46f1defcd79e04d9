/*
 * Guards a per-instance taken flag so a pooled object can't be handed out twice or returned twice;
 * each misuse throws InvalidOperationException.
 */
using System;

namespace QuateRel
{
    public static class PoolHelper
    {
        public static void Release(ref bool taken)
        {
            if (!taken)
                throw new InvalidOperationException("Can't release twice.");

            taken = false;
        }

        public static void Take(ref bool taken)
        {
            if (taken)
                throw new InvalidOperationException("Can't take twice.");

            taken = true;
        }
    }
}

/*
 * A LinkedList rented from a static pool per element type via Take and handed back via Dispose;
 * the flag is cleared before the return, so a second Dispose throws instead of pooling the
 * instance twice.
 */
using System.Collections.Generic;
using System;

namespace QuateRel
{
    public class PooledLinkedList<T> : LinkedList<T>, IDisposable
    {
        bool _taken;

        static readonly Pool<PooledLinkedList<T>> _pool =
            new Pool<PooledLinkedList<T>>(() => new PooledLinkedList<T>(), x => x.Clear());

        public static PooledLinkedList<T> Take()
        {
            var result = _pool.Take();
            PoolHelper.Take(ref result._taken);
            return result;
        }

        public void Dispose()
        {
            PoolHelper.Release(ref _taken);
            _pool.Release(this);
        }
    }
}

/*
 * A HashSet rented from a pool shared per element type with Take and given back with Dispose, so
 * it fits a using block; the pool is built with a factory and a clearing action.
 */
using System.Collections.Generic;
using System;

namespace QuateRel
{
    public class PooledHashSet<T> : HashSet<T>, IDisposable
    {
        bool _taken;

        static readonly Pool<PooledHashSet<T>> _pool =
            new Pool<PooledHashSet<T>>(() => new PooledHashSet<T>(), x => x.Clear());

        public static PooledHashSet<T> Take()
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

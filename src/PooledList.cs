/*
 * A List rented through Take from a pool shared by every PooledList of the same T; Take throws if
 * the pool hands out an instance still marked taken.
 */
using System.Collections.Generic;
using System;

namespace QuateRel
{
    public class PooledList<T> : List<T>, IDisposable
    {
        bool _taken;

        static readonly Pool<PooledList<T>> _pool =
            new Pool<PooledList<T>>(() => new PooledList<T>(), x => x.Clear());

        public static PooledList<T> Take()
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

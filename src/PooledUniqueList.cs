/*
 * A UniqueList rented with Take and returned with Dispose; the taken flag, checked by PoolHelper,
 * makes a double Take or a double Dispose of one instance throw.
 */
using System;

namespace QuateRel
{
    public class PooledUniqueList<T> : UniqueList<T>, IDisposable
    {
        bool _taken;

        static readonly Pool<PooledUniqueList<T>> _pool =
            new Pool<PooledUniqueList<T>>(() => new PooledUniqueList<T>(), x => x.Clear());

        public static PooledUniqueList<T> Take()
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

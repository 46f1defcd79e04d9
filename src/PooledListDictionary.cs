/*
 * A ListDictionary rented through Take and returned through Dispose; each closed key and value
 * type has its own static pool, built with a factory and an action that clears the dictionary.
 */
using System;

namespace QuateRel
{
    public class PooledListDictionary<TKey, TValue> : ListDictionary<TKey, TValue>, IDisposable
    {
        bool _taken;

        static readonly Pool<PooledListDictionary<TKey, TValue>> _pool =
            new Pool<PooledListDictionary<TKey, TValue>>(() => new PooledListDictionary<TKey, TValue>(), x => x.Clear());

        public static PooledListDictionary<TKey, TValue> Take()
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

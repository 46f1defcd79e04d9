/*
 * Dictionary that recycles itself through a static pool, with a separate pool for each key and
 * value type pair. Take hands one out; Dispose clears it and returns it for reuse.
 */
using System;
using System.Collections.Generic;

namespace QuateRel
{
	public class PooledDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDisposable
	{
		private static readonly Pool<PooledDictionary<TKey, TValue>> _pool = new Pool<PooledDictionary<TKey, TValue>>
		(
			() => new PooledDictionary<TKey, TValue>(),
			x => x.Clear()
		);

		private bool _taken;

		public static PooledDictionary<TKey, TValue> Take()
		{
			var item = _pool.Take();

			PoolHelper.Take(ref item._taken);

			return item;
		}

		public void Dispose()
		{
			PoolHelper.Release(ref _taken);
			_pool.Release(this);
		}
	}
}

/*
 * Pool whose items are made by a required create function and reset by a required cleanup function
 * each time one is released.
 */
using System;

namespace QuateRel
{
	public class Pool<T> : PoolBase<T>
	{
		private readonly Action<T> _cleanup;
		private readonly Func<T> _create;

		public Pool(Func<T> create, Action<T> cleanup, int capacity = 0) : base(capacity)
		{
			_create = create ?? throw new ArgumentNullException(nameof(create));
			_cleanup = cleanup ?? throw new ArgumentNullException(nameof(cleanup));
		}

		protected override void OnRelease(T item)
		{
			_cleanup(item);
		}

		protected override T CreateItem()
		{
			return _create();
		}
	}
}

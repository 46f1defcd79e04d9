/*
 * Base pool that keeps released items in a list. Release runs OnRelease and then stores the item.
 * Take reuses the most recently released item, or creates one when the list is empty.
 */
using System.Collections.Generic;

namespace QuateRel
{
	public abstract class PoolBase<T>
	{
		protected PoolBase(int capacity = 0)
		{
			Items = new List<T>(capacity);
		}

		public int Count => Items.Count;

		protected List<T> Items { get; }

		public void Release(T item)
		{
			OnRelease(item);
			Items.Add(item);

			// When this debug setting is on, each Release and Take reports the list's count and
			// capacity to PoolManager.
			if (DebugSettings.PoolManager)
			{
				PoolManager.Current.Release<T>(Items.Count, Items.Capacity);
			}
		}

		public T Take()
		{
			var output = TakeInternal();

			if (DebugSettings.PoolManager)
			{
				PoolManager.Current.Take<T>(Items.Count, Items.Capacity);
			}

			return output;
		}

		protected virtual void OnRelease(T item)
		{
		}

		protected virtual void OnTake(T item)
		{
		}

		private T TakeInternal()
		{
			var item = Items.Count > 0 ? Items.Pop() : CreateItem();

			OnTake(item);
			return item;
		}

		protected abstract T CreateItem();
	}
}

using UnityEngine;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// Base of the prefab views a ListView shows. Views are pooled: SetItem binds a view to an
	/// item, Release hands it back to the pool when its item scrolls out of sight.
	/// </summary>
	public abstract class ListItemView<TItem> : PrefabView, IListItemView<TItem>
	{
		public RectTransform GetRectTransform()
		{
			return (RectTransform)transform;
		}

		/// <summary>
		/// Called every late update while the view is bound, so it can follow its item's live
		/// state. Views whose content only changes in SetItem leave it as is.
		/// </summary>
		public virtual void OnLateUpdate()
		{
		}

		/// <summary>
		/// Stops whatever the view was still animating for its old item before it is reused.
		/// </summary>
		public virtual void Release()
		{
			StopAllCoroutines();
		}

		public abstract void SetItem(TItem item);
	}
}

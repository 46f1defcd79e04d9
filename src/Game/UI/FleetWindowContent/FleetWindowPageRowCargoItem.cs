/*
 * Shows one cargo icon: Initialize caches the Thumb image once, then each Set swaps in the item's
 * icon and resizes the image horizontally.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;

namespace QuateRel.Game.UI.FleetWindowContent
{
	public class FleetWindowPageRowCargoItem : MonoBehaviour
	{
		private RawImage _thumb;

		public void Initialize()
		{
			this._thumb = this.transform.Find<RawImage>("Thumb");
		}

		public void Set(Item item)
		{
			this._thumb.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(item));
		}
	}
}

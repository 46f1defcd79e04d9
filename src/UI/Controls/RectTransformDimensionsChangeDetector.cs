/*
 * Forwards Unity's RectTransform size-change callback to subscribers of the Changed event.
 */
using System;
using UnityEngine.EventSystems;

namespace QuateRel.UI.Controls
{
	public class RectTransformDimensionsChangeDetector : UIBehaviour
	{
		public event Action Changed;

		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();

			// The null-conditional call skips raising the event when there are no subscribers.
			Changed?.Invoke();
		}
    }
}

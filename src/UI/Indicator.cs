/*
 * Base for UI objects placed in IndicatorManager layers, where active ones are reordered by Depth
 * each late update. Remove hands the indicator to the current manager. Awake casts transform, so
 * it must sit on a RectTransform.
 */
using UnityEngine;
using QuateRel.Game.UI;

namespace QuateRel.UI
{
	public abstract class Indicator : MonoBehaviour
	{
		public abstract float Depth { get; }

		public RectTransform RectTransform { get; private set; }

		public abstract bool IsActive { get; }

		public virtual void Awake()
		{
			RectTransform = (RectTransform)transform;
		}

		public virtual void OnUpdate()
		{
		}

		public void Remove()
		{
			Manager<IndicatorManager>.Current.RemoveIndicator(this);
		}

		internal virtual void OnLateUpdate()
		{
		}

		protected internal virtual void OnRemove()
		{
		}

		public virtual ForceIndicatorVisibilityLayer ForceVisibilityLayer { get; }
	}
}

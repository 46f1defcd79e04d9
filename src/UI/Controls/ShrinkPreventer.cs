using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// Makes an object's preferred width and/or height never go smaller than target's one.
	/// </summary>
	/// <remarks>
	/// Useful if you need an object to not grow smaller than some numbers e.g. zero (keep an input field 150 pixels wide regardless of placeholder text width).
	/// </remarks>
	public class ShrinkPreventer : UIBehaviour, ILayoutElement
	{
		[SerializeField]
		private int _layoutPriority = 1;

		[FormerlySerializedAs("_target")]
		[SerializeField]
		[RequireInterface(typeof(ILayoutElement))]
		private Object _widthSource;

		[SerializeField]
		[RequireInterface(typeof(ILayoutElement))]
		private Object _heightSource;

		public float flexibleHeight => -1;

		public float flexibleWidth => -1;

		public int layoutPriority => _layoutPriority;

		/// <summary>
		/// The source's preferred size becomes this object's minimum, so layout never shrinks it
		/// below the source; no source means no minimum.
		/// </summary>
		public float minHeight => (_heightSource as ILayoutElement)?.preferredHeight ?? -1;

		public float minWidth => (_widthSource as ILayoutElement)?.preferredWidth ?? -1;

		/// <summary>
		/// Returns -1 for all other sizes so only the minimum is imposed.
		/// </summary>
		public float preferredHeight => -1;

		public float preferredWidth => -1;

		public void CalculateLayoutInputHorizontal()
		{
		}

		public void CalculateLayoutInputVertical()
		{
		}
	}
}

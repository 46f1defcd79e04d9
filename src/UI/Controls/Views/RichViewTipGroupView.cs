/*
 * Creates one tip view per tip in the group, in list order, as children of this transform, and
 * passes each view its tip.
 */
using UnityEngine;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewTipGroupView : MonoBehaviour
	{
		public void Initialize(RichView.TipGroup tipGroup)
		{
			for (var i = 0; i < tipGroup.Tips.Count; i++)
			{
				var tip = tipGroup.Tips[i];
				Instantiate(R.UI.RichView.RichViewTipView, transform).Initialize(tip);
			}
		}
	}
}

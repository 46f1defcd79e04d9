/*
 * Fills an unordered list view. It shows the header upper-cased, or hides the label when the
 * header is null, then adds one item view per item in order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewUnorderedListView : MonoBehaviour
	{
		public void Initialize(RichView.UnorderedList list)
		{
			var headerLabel = transform.Find<Text>("Header");
			if (list.Header != null)
			{
				headerLabel.text = list.Header.ToUpper();
			}
			else
			{
				headerLabel.SetActive(false);
			}

			foreach (var item in list.Items)
			{
				Instantiate(R.UI.RichView.RichViewUnorderedListItemView, transform).Initialize(item);
			}
		}
	}
}

/*
 * Sets the list item's "Text" child label to the given string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewListItemView : MonoBehaviour
	{
		public void Initialize(string text)
		{
			transform.Find<Text>("Text").text = text;
		}
	}
}

/*
 * Sets the unordered list item's "Text" child label to the given string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewUnorderedListItemView : MonoBehaviour
	{
		public void Initialize(string text)
		{
			transform.Find<Text>("Text").text = text;
		}
	}
}

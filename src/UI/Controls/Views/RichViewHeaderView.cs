/*
 * Sets a header's text and, every frame, shows its spacer only when the header is not the first
 * sibling under its parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewHeaderView : MonoBehaviour
	{
		private Transform _spacer;

		public void Initialize(RichView.Header header)
		{
			_spacer = transform.Find("Spacer");

			transform.Find<Text>("Text").text = header.Text;
		}

		/// <summary>
		/// Initialize must run before the first Update, because _spacer is null until then.
		/// </summary>
		public void Update()
		{
			_spacer.SetActive(transform.GetSiblingIndex() > 0);
		}
	}
}

/*
 * Lets a Text be given a FontIcon by calling FontIcon.SetTo on it.
 */
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel
{
	public static class FontIconExtensions
	{
		public static void SetFontIcon(this Text text, FontIcon fontIcon) => fontIcon.SetTo(text);
	}
}

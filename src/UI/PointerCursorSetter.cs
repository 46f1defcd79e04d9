/*
 * Shows the pointer cursor over this object, except when it has a Selectable that is not
 * interactable, in which case the default cursor is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI
{
	[HideFromR]
	[DisallowMultipleComponent]
	public class PointerCursorSetter : CursorSetterBase
	{
	    private Selectable _selectable;

		public void Awake()
		{
			// Looked up once, so a Selectable added after Awake is not seen.
			_selectable = GetComponent<Selectable>();
		}

		protected override CursorInfo GetCursor()
		{
			if (!(_selectable != null) || _selectable.IsInteractable())
			{
				return Cursors.Pointer;
			}
			return Cursors.Default;
		}
	}
}

/*
 * Toolbar item view that draws a sub-toolbar entry's icon fade and button highlight, and passes
 * clicks on to OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class SubToolbarItem : ToolbarItemBase
	{
		private bool _dirty;
		
		private bool _restoreAfterBulldoze;
		
		public Text Icon;

		public Button Button;

		public Panel Panel;
		
		public Action OnClick;
		
		public bool RestoreAfterBulldoze
		{
			get => _restoreAfterBulldoze;
			set
			{
				// Only a real change marks the item dirty, and IsAppearanceDirty reports that flag
				// once.
				if (Helper.Set(ref _restoreAfterBulldoze, value))
				{
					_dirty = true;
				}
			}
		}

		public void OnPointerClick()
		{
			OnClick?.Invoke();
		}

		protected override void InvalidateAppearance()
		{
			// A locked item only fades the icon and returns early, so its button colors stay as
			// they were.
			if (Locked)
			{
				Icon.CrossFadeAlpha(0.2f, 0.0f, true);
				return;
			}

			Icon.CrossFadeAlpha(1.0f, 0.0f, true);
			
			// The color block is a copy, so it must be assigned back to the button to take effect.
			var colors = Button.colors;

			if (Action.IsActive || RestoreAfterBulldoze)
			{
				colors.normalColor = colors.pressedColor;
				Button.colors = colors;
				return;
			}

			colors.normalColor = Color.white.WithAlpha(0.0f);
			Button.colors = colors;
		}

		protected override bool IsAppearanceDirty()
		{
			if (_dirty)
			{
				_dirty = false;
				return true;
			}
			return base.IsAppearanceDirty();
		}
	}
}

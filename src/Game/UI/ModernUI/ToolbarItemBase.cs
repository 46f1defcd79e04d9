/*
 * Per-frame driver shared by toolbar buttons. It calls the action's Update, then works out the
 * active and locked state. The appearance is redrawn only when those values change.
 */
using System;
using UnityEngine;

namespace QuateRel.Game.UI.ModernUI
{
	public abstract class ToolbarItemBase : MonoBehaviour
	{
		private bool? _isActive;
		private bool? _isLocked;

		public ToolbarAction Action { get; set; }

		public Func<bool> UnlockedPredicate { get; set; }
		
		/// <summary>
		/// Before the first check, the nullable cache is empty and counts as unlocked.
		/// </summary>
		protected bool Locked => _isLocked.GetValueOrDefault();

		public void Update()
		{
			Action.Update();
			if (IsAppearanceDirty())
			{
				InvalidateAppearance();
			}
		}

		protected virtual bool IsAppearanceDirty()
		{
			var isActive = Action.IsActive;
			// A missing unlock predicate counts as unlocked.
			var isLocked = !(UnlockedPredicate?.Invoke() ?? true);
			// Uses the non-short-circuit "|" so both cached values are written every frame, even
			// when the first already reports a change.
			return Helper.Set(ref _isActive, isActive) | Helper.Set(ref _isLocked, isLocked);
		}

		protected abstract void InvalidateAppearance();
	}
}

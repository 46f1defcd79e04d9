/*
 * Describes one sub-toolbar entry: its icon, its title and the action it triggers, plus optional
 * lock rules. A button is locked only while an unlock predicate exists and returns false. The
 * research constructor builds that predicate from research completion, and supplies a reason text
 * and an action that opens the research picker for that research.
 */
using System;
using QuateRel.Researches;
using QuateRel.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class SubToolbarButton
	{
		public ToolbarAction Action { get; set; }

		public FontIcon Icon { get; set; }

		/// <summary>
		/// With no predicate, the null result falls through to false, so the button counts as
		/// unlocked.
		/// </summary>
		public bool IsLocked { get { return !UnlockedPredicate?.Invoke() ?? false; } }

		public Action LockedAction { get; set; }

		public string LockedReason { get; set; }

		public Action<SubToolbarItem> OnShow { get; set; }

		public string Title { get; set; }

		public Func<bool> UnlockedPredicate { get; set; }
		
		public Func<bool> VisibilityPredicate { get; set; }


		public SubToolbarButton(FontIcon icon, string title, ToolbarAction action)
		{
			Icon = icon;
			Title = title;
			Action = action;
		}

		public SubToolbarButton(FontIcon icon, string title, ToolbarAction action, Func<bool> unlockedPredicate, string lockedReason, Action lockedAction) :
			this(icon, title, action)
		{
			UnlockedPredicate = unlockedPredicate;
			LockedReason = lockedReason;
			LockedAction = lockedAction;
		}

		public SubToolbarButton(FontIcon icon, string title, ToolbarAction action, Research research) : this(icon, title, action)
		{
			UnlockedPredicate = () => LazyManager<ResearchManager>.Current.IsCompleted(research);
			LockedReason = string.Format((string)S.ResearchToUnlock, "<b>" + research.DisplayName + "</b>");
			LockedAction = () => ResearchPickerWindow.ShowUnique(null, research);
		}
	}
}

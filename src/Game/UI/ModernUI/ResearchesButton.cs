/*
 * Shows research progress on the research button and opens the tech tree on click. Each frame,
 * Update takes the progress of the first lab working on an unfinished research. If there is none,
 * it uses 1 or 0 from ResearchCompletedFlag. It then eases the progress fill toward that value,
 * shrinks the other two panels by the same amount, and pulses the fill at full progress. A context
 * menu, enabled only with the Cheats setting, locks or unlocks research.
 */
using UnityEngine;
using QuateRel.Researches;
using QuateRel.UI;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI.ModernUI
{
	public class ResearchesButton : MonoBehaviour
	{
		public Panel Fill;
		public Panel Button;
		public Panel ProgressFill;
		public Color FillColor;

		private ContextMenuTarget _cheatMenu;

		private void Awake()
		{
			Tooltip.For(this, () => StringHelper.FormatWithHotkeyString(S.ResearchManagement, Manager<Settings>.Current.ResearchManagementKey)).LockAbove(0);

			_cheatMenu = ContextMenu.For(ProgressFill, menu =>
			{
				menu.AddItem("Lock all", () => LazyManager<ResearchManager>.Current.LockAll());
				menu.AddItem("Unlock basic", () => LazyManager<ResearchManager>.Current.CompleteDefault());
				menu.AddItem("Unlock all", () => LazyManager<ResearchManager>.Current.CompleteAll());
			});
		}
		public void OnClick()
		{
			TechTreeWindow.ShowUnique();
		}
		public void Update()
		{
			_cheatMenu.enabled = (bool)Manager<Settings>.Current.Cheats;

			float progress = GetProgress();

			// Closes 5 × frame time of the remaining gap each frame, about 8% at 60 fps. A
			// progress of exactly 0 snaps the fill to empty instead.
			float fillAmount = progress == 0 ? 0 : Mathf.Lerp(ProgressFill.FillAmount, progress, Time.unscaledDeltaTime * 5);
			ProgressFill.FillAmount = fillAmount;
			Button.FillAmount = 1 - fillAmount;
			Fill.FillAmount = 1 - fillAmount;

			var fillColor = FillColor;

			if (progress == 1)
			{
				ProgressFill.color = Color.Lerp(fillColor, Color.Lerp(fillColor, Color.black, 0.7f), Mathf.InverseLerp(-1, 1, Mathf.Sin(Time.unscaledTime * 6)));
			}
			else
			{
				ProgressFill.color = fillColor;
			}
		}

		private float GetProgress()
		{
			return GetProgressInternal() ?? (LazyManager<ResearchManager>.Current.ResearchCompletedFlag ? 1 : 0);
		}
		private float? GetProgressInternal()
		{
			var labs = LazyManager<ResearchManager>.Current.Labs;

			for (int i = 0; i < labs.Count; i++)
			{
				var lab = labs[i];

				if (lab.Research != null && !LazyManager<ResearchManager>.Current.IsCompleted(lab.Research))
				{
					return LazyManager<ResearchManager>.Current.GetProgress(lab.Research);
				}
			}

			return null;
		}
	}
}

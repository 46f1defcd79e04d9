/*
 * Lists completed researches, newest completion first, leaving out those marked
 * CompletedByDefault. Each entry opens the research picker on that research and hides the window.
 * A placeholder appears when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Researches;

namespace QuateRel.UI
{
	public class TechTreeWindowHistoryTab : MonoBehaviour
	{
		/// <summary>
		/// Must run before Invalidate, which uses the content and placeholder transforms found
		/// here.
		/// </summary>
		public void Initialize(TechTreeWindow window)
		{
			this._window = window;
			this._content = base.transform.Find("Scroll/Viewport/Content");
			this._placeholder = base.transform.Find("Placeholder");
			base.transform.Find<UnityEngine.UI.Text>("Placeholder/Text").text = S.ResearchHistoryPlaceholder;
			this.Invalidate();
		}

		public void Invalidate()
		{
			// Clears the content before rebuilding it from the research manager's current state.
			this._content.Clear(false);
			List<Research> researches = (from x in LazyManager<ResearchManager>.Current.GetAll().ToList()
			where !x.CompletedByDefault && LazyManager<ResearchManager>.Current.IsCompleted(x)
			orderby LazyManager<ResearchManager>.Current.GetCompletionTime(x) descending
			select x).ToList<Research>();
			foreach (Research research in researches)
			{
				ResearchPickerWindowTreeItem researchPickerWindowTreeItem = UnityEngine.Object.Instantiate<ResearchPickerWindowTreeItem>(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowTreeItem, this._content);
				researchPickerWindowTreeItem.Initialize(null, research, false, false, true, true, new ResearchCategory?(ResearchCategory.White), new bool?(false), true, true);
				researchPickerWindowTreeItem.Button.interactable = true;
				// Each foreach iteration has its own research variable, so every button opens the
				// research it was built for.
				researchPickerWindowTreeItem.Button.onClick.AddListener(delegate()
				{
					ResearchPickerWindow.ShowUnique(null, research);
					this._window.Hide();
				});
			}
			this._placeholder.gameObject.SetActive(researches.Count == 0);
		}

		private TechTreeWindow _window;

		private Transform _content;

		private Transform _placeholder;
	}
}

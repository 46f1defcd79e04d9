/*
 * Shows the research lab summary. With labs present it displays active and running lab counts and
 * a list of lab headers; without labs it shows a placeholder offering to open the tech tree or
 * build a lab. Update calls Invalidate(false) each frame to switch between these layouts. The lab
 * list is rebuilt only while the tab is selected, through a LabsChanged subscription added in
 * OnSelect and removed in OnDeselect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	public class TechTreeWindowOverallTab : MonoBehaviour, IWindowTabSelectHandler, IWindowTabDeselectHandler
	{
		public void Initialize(TechTreeWindow window)
		{
			this._window = window;
			this._runningCountText = base.transform.Find<Text>("Container/InfoContainer/Item/ValueContainer/RunningCount");
			this._countText = base.transform.Find<Text>("Container/InfoContainer/Item/ValueContainer/Count");
			this._scrollRect = base.transform.Find<ScrollRect>("Container/ScrollRect");
			this._scrollRectBackground = this._scrollRect.GetComponent<Panel>();
			this._infoContainer = base.transform.Find("Container/InfoContainer");
			this._placeholder = base.transform.Find("Container/Placeholder");
			this._placeholder.Find<Text>("TextContainer/Text").text = S.TechTreeWindowOverallTabPlaceholder;
			this._placeholderButton = base.transform.Find<Button>("Container/Placeholder/Button");
			this._placeholderButton.onClick.AddListener(delegate()
			{
				this._window.Close();
				ResearchPickerWindow.ShowUnique(null, null);
			});
			this._separator = base.transform.Find("Container/Separator");
			this._addLabButton = base.transform.Find<Button>("Container/Add");
			// Both add buttons, this one and the info container's, route to OnAddLabButtonClick.
			this._addLabButton.onClick.AddListener(delegate()
			{
				this.OnAddLabButtonClick();
			});
			Button button = base.transform.Find<Button>("Container/InfoContainer/Add");
			button.onClick.AddListener(delegate()
			{
				this.OnAddLabButtonClick();
			});
			Tooltip.For(button, S.BuildLab, null);
			base.transform.Find<Text>("Container/Add/Text").text = S.BuildLab;
			base.transform.Find<Text>("Container/Placeholder/Button/Text").text = S.OpenTechTree;
			// This assignment overrides the previous one, so the button shows the upper-case text.
			base.transform.Find<Text>("Container/Placeholder/Button/Text").text = S.OpenTechTree.ToUpper();
			base.transform.Find<Text>("Container/InfoContainer/Item/Label").text = S.LabsActive.ToUpper();
			this.Invalidate(true);
		}

		public void Invalidate(bool force)
		{
			bool flag = LazyManager<ResearchManager>.Current.Labs.Count > 0;
			this._scrollRect.SetActive(flag);
			this._infoContainer.SetActive(flag);
			this._placeholder.SetActive(!flag);
			this._separator.SetActive(flag);
			this._addLabButton.SetActive(!flag);
			this._scrollRectBackground.EnabledCorners = (flag ? (PanelCorners.Bottom | PanelCorners.Right) : PanelCorners.None);
			// Visibility updates on every call, but the count texts change only when
			// TimeHelper.OncePerUnscaledTime(0.3, 0) returns true or force is set.
			if (TimeHelper.OncePerUnscaledTime(0.300000011920929, 0.0) || force)
			{
				this._countText.text = LazyManager<ResearchManager>.Current.Labs.Count.ToString();
				this._runningCountText.text = LazyManager<ResearchManager>.Current.RunningLabCount.ToString();
			}
			// Cleared on every call, which is every frame while this tab's Update runs.
			LazyManager<ResearchManager>.Current.ResearchCompletedFlag = false;
		}

		/// <summary>
		/// Without this call, the handler would stay subscribed and keep rebuilding a list that is
		/// no longer shown.
		/// </summary>
		public void OnDeselect()
		{
			LazyManager<ResearchManager>.Current.LabsChanged -= this.InvalidateLabsList;
		}

		/// <summary>
		/// Rebuilds immediately so the list is current on selection, then again on each
		/// LabsChanged.
		/// </summary>
		public void OnSelect()
		{
			LazyManager<ResearchManager>.Current.LabsChanged += this.InvalidateLabsList;
			this.InvalidateLabsList();
		}

		protected void Update()
		{
			this.Invalidate(false);
		}

		private void InvalidateLabsList()
		{
			// Clears the existing headers before creating one per lab, so each rebuild reflects
			// the manager's current Labs list.
			this._scrollRect.content.Clear(true);
			ImmutableList<Lab> labs = LazyManager<ResearchManager>.Current.Labs;
			for (int i = 0; i < labs.Count; i++)
			{
				LabWindowOverviewTabHeader.CreateAsListItem(labs[i], this._scrollRect.content);
			}
		}

		private void OnAddLabButtonClick()
		{
			// Closes the window before starting lab building through ResearchHelper.BuildLab.
			this._window.Close();
			ResearchHelper.BuildLab();
		}

		private Button _addLabButton;

		private Text _countText;

		private Transform _infoContainer;

		private Transform _placeholder;

		private Button _placeholderButton;

		private Text _runningCountText;

		private ScrollRect _scrollRect;

		private Panel _scrollRectBackground;

		private Transform _separator;

		private TechTreeWindow _window;
	}
}

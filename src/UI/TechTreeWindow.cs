/*
 * Hosts the research management window with an overview tab and a history tab. InitializeFrame
 * instantiates both tabs. Prepare then initializes them and subscribes Invalidate to
 * ResearchManager.Changed, and OnClose removes that subscription so a closed window stops
 * refreshing.
 */
using System;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.UI
{
	public class TechTreeWindow : TabbedRichWindow
	{
		/// <summary>
		/// Keeps a single instance: an open window is shown or highlighted instead of a second one
		/// being created.
		/// </summary>
		public static void ShowUnique()
		{
			TechTreeWindow techTreeWindow = UIManager.Current.FindWindow<TechTreeWindow>();
			if (techTreeWindow != null)
			{
				techTreeWindow.ShowOrHighlight();
				return;
			}
			techTreeWindow = UIManager.Current.CreateWindow<TechTreeWindow>(FitWindowStrategy.Tile);
			techTreeWindow.Show();
		}

		public void Invalidate()
		{
			// The overview tab is forced so its lab counts refresh immediately instead of waiting
			// for its time check.
			this._overallTab.Invalidate(true);
			this._historyTab.Invalidate();
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			base.Title = S.ResearchManagement;
			this._overallTab = UnityEngine.Object.Instantiate<TechTreeWindowOverallTab>(R.Game.UI.TechTreeWindow.TechTreeWindowOverallTab);
			base.AddTab(S.Overview, this._overallTab.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);
			this._historyTab = UnityEngine.Object.Instantiate<TechTreeWindowHistoryTab>(R.Game.UI.TechTreeWindow.TechTreeWindowHistoryTab);
			base.AddTab(S.History, this._historyTab.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Hide);
		}

		protected internal override void OnClose()
		{
			base.OnClose();
			LazyManager<ResearchManager>.Current.Changed -= this.Invalidate;
		}

		protected override void Prepare()
		{
			base.Prepare();
			this._overallTab.Initialize(this);
			this._historyTab.Initialize(this);
			LazyManager<ResearchManager>.Current.Changed += this.Invalidate;
		}

		private TechTreeWindowHistoryTab _historyTab;

		private TechTreeWindowOverallTab _overallTab;
	}
}

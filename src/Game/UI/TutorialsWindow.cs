/*
 * Opens a single tutorials window. ShowUnique reuses an open one, or creates a centered frame and
 * initializes it, and then shows it. InitializeFrame sets the width and title and creates the
 * content under ContentContainer. Initialize then initializes that content, so it depends on
 * InitializeFrame having created _content first.
 */
using QuateRel.UI;
using QuateRel.UI.Windows;
using UnityEngine;

namespace QuateRel.Game.UI
{
	public class TutorialsWindow : RichWindow
	{
		private TutorialsWindowContent _content;

		public static TutorialsWindow ShowUnique()
		{
			var tutorialsWindow = UIManager.Current.FindWindow<TutorialsWindow>();
			if (tutorialsWindow == null)
			{
				tutorialsWindow = UIManager.Current.CreateFrame<TutorialsWindow>(Anchoring.Center);
				tutorialsWindow.Initialize();
			}

			tutorialsWindow.ShowOrHighlight();
			return tutorialsWindow;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			Width = 400f;
			Title = S.Tutorials;
			_content = Instantiate(R.Game.UI.TutorialsWindow.TutorialsWindowContent, ContentContainer);
		}

		private void Initialize()
		{
			_content.Initialize();
		}
	}
}

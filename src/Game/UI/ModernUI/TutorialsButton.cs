/*
 * Tutorials button. While a tutorial runs and its window is open, a click asks to stop the
 * tutorial. Otherwise, including a running tutorial with no window, the click opens the single
 * tutorials list window.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using UIManager = QuateRel.UI.UIManager;

namespace QuateRel.Game.UI.ModernUI
{
	public class TutorialsButton : MonoBehaviour
	{
		private void Awake()
		{
			// Expects the Button at the child path "Container/Button" under this object.
			var button = transform.Find<Button>("Container/Button");
			button.onClick.AddListener(OnClick);
			Tooltip.For(this, (string)S.Tutorials, null);
		}

		private void OnClick()
		{
			if (LazyManager<TutorialManager>.Current.Tutorial != null)
			{
				var tutorialWindow = UIManager.Current.FindWindow<TutorialWindow>();
				if (tutorialWindow != null)
				{
					tutorialWindow.AskForStopTutorial(true);
					return;
				}
			}

			TutorialsWindow.ShowUnique();
		}
	}
}

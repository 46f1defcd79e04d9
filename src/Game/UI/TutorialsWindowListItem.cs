using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// One tutorial in the tutorials window: title, description, steps done, and buttons to start
    /// or continue it, or to start it again from the first step once begun.
    /// </summary>
    public class TutorialsWindowListItem : MonoBehaviour
    {
        private Tutorial _tutorial;

        public void Initialize(Tutorial tutorial)
        {
            _tutorial = tutorial;
            transform.Find<Text>("Title").text = tutorial.Title;
            transform.Find<Text>("Description").text = tutorial.Description;
            transform.Find<Text>("Progress").text = string.Format(S.TutorialStepsCompleted, tutorial.CompletedStepsCount, tutorial.TotalStepsCount);

            var continueButton = transform.Find<Button>("Buttons/Continue");
            transform.Find<Text>("Buttons/Continue/Text").text = S.TutorialContinueButton;
            continueButton.onClick.AddListener(() => Start(false));
            ButtonHelper.Setup(continueButton);

            var startFromScratchButton = transform.Find<Button>("Buttons/StartFromScratch");
            transform.Find<Text>("Buttons/StartFromScratch/Text").text = S.TutorialStartFromScratch;
            startFromScratchButton.onClick.AddListener(() => Start(true));
            ButtonHelper.Setup(startFromScratchButton);
            // Nothing to start over before the first step is done.
            startFromScratchButton.gameObject.SetActive(tutorial.CompletedStepsCount > 0);
        }

        /// <summary>
        /// Switching away from another running tutorial asks first.
        /// </summary>
        private void Start(bool fromScratch)
        {
            var current = LazyManager<TutorialManager>.Current.Tutorial;
            if (current != null && current != _tutorial)
            {
                Dialog.ShowConfirmation(S.SwitchTutorialConfirmation, () => StartConfirmed(fromScratch));
                return;
            }
            StartConfirmed(fromScratch);
        }

        private void StartConfirmed(bool fromScratch)
        {
            if (fromScratch)
            {
                _tutorial.Reset();
            }
            LazyManager<TutorialManager>.Current.Tutorial = _tutorial;
            GetComponentInParent<TutorialsWindow>()?.Close();
            TutorialWindow.ShowUnique();
        }
    }
}

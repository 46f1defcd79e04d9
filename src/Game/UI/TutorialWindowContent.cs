using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// The unfolded tutorial window: a row of step buttons, the current step's title and text,
    /// and the footer. Continue appears once the step is done (Complete on the last step); tutorials
    /// that allow it also offer to mark a step done without doing it.
    /// </summary>
    public class TutorialWindowContent : MonoBehaviour
    {
        private readonly List<TutorialWindowStepButton> _stepButtons = new List<TutorialWindowStepButton>();
        private Button _continueButton;
        private Text _continueButtonText;
        private RichView _richView;
        private int _shownStepIndex = -1;
        private Tutorial _shownTutorial;
        private Transform _stepsContainer;
        private Text _titleText;
        private Button _markAsCompletedButton;
        private TutorialWindow _window;

        public void Initialize(TutorialWindow window)
        {
            _window = window;
            _stepsContainer = transform.Find("Header/Steps");
            var collapseButton = transform.Find<Button>("Header/Collapse");
            collapseButton.onClick.AddListener(() => _window.SetCollapsed(true));
            ButtonHelper.Setup(collapseButton);
            Tooltip.For(collapseButton, S.CollapseWindow);

            _titleText = transform.Find<Text>("Title");
            _richView = transform.Find<RichView>("Body");

            _continueButton = transform.Find<Button>("Footer/Continue");
            _continueButtonText = transform.Find<Text>("Footer/Continue/Text");
            _continueButton.onClick.AddListener(OnContinueClick);
            ButtonHelper.Setup(_continueButton);

            _markAsCompletedButton = transform.Find<Button>("Footer/MarkAsCompleted");
            transform.Find<Text>("Footer/MarkAsCompleted/Text").text = S.TutorialMarkAsCompleted;
            _markAsCompletedButton.onClick.AddListener(OnMarkAsCompletedClick);
            ButtonHelper.Setup(_markAsCompletedButton);
        }

        /// <summary>
        /// The step text is rebuilt only when the tutorial or its step changes; buttons and footer
        /// follow completion on every call.
        /// </summary>
        public void Invalidate(Tutorial tutorial)
        {
            if (_shownTutorial != tutorial)
            {
                _shownTutorial = tutorial;
                _shownStepIndex = -1;
                RebuildStepButtons(tutorial);
            }

            var stepIndex = tutorial.CurrentStepIndex;
            if (_shownStepIndex != stepIndex)
            {
                _shownStepIndex = stepIndex;
                _titleText.text = tutorial.CurrentStep.Title;
                _richView.Clear();
                _richView.Add(tutorial.CurrentStep.Contents);
            }

            for (var i = 0; i < _stepButtons.Count; i++)
            {
                // A step can be revisited once reached: the completed ones and the first open one.
                _stepButtons[i].SetState(i == stepIndex, tutorial.IsStepCompleted(i), i <= tutorial.CompletedStepsCount);
            }

            var stepCompleted = tutorial.IsStepCompleted(stepIndex);
            var lastStep = stepIndex == tutorial.TotalStepsCount - 1;
            _continueButton.gameObject.SetActive(stepCompleted);
            _continueButtonText.text = lastStep ? S.TutorialCompleteButton : S.TutorialContinueButton;
            _markAsCompletedButton.gameObject.SetActive(tutorial.AllowForceSkip && !stepCompleted);
        }

        private void OnContinueClick()
        {
            var tutorial = LazyManager<TutorialManager>.Current.Tutorial;
            if (tutorial == null)
            {
                return;
            }
            if (tutorial.CurrentStepIndex == tutorial.TotalStepsCount - 1)
            {
                // The last step finishes the tutorial and lets it go.
                tutorial.Complete();
                LazyManager<TutorialManager>.Current.Tutorial = null;
                _window.Close();
                return;
            }
            tutorial.CurrentStepIndex++;
        }

        /// <summary>
        /// Moving to the next step counts every earlier one as completed.
        /// </summary>
        private void OnMarkAsCompletedClick()
        {
            var tutorial = LazyManager<TutorialManager>.Current.Tutorial;
            if (tutorial == null)
            {
                return;
            }
            if (tutorial.CurrentStepIndex == tutorial.TotalStepsCount - 1)
            {
                tutorial.Complete();
                _window.Invalidate();
                return;
            }
            tutorial.CurrentStepIndex++;
        }

        private void RebuildStepButtons(Tutorial tutorial)
        {
            foreach (var button in _stepButtons)
            {
                Destroy(button.gameObject);
            }
            _stepButtons.Clear();

            for (var i = 0; i < tutorial.TotalStepsCount; i++)
            {
                var stepIndex = i;
                var button = Instantiate(R.Game.UI.TutorialWindow.TutorialWindowStepButton, _stepsContainer);
                button.Initialize(stepIndex, () =>
                {
                    if (LazyManager<TutorialManager>.Current.Tutorial == tutorial)
                    {
                        tutorial.CurrentStepIndex = stepIndex;
                    }
                });
                _stepButtons.Add(button);
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// The tutorial window folded to one line: "Step 3/10" and the step's title. Clicking it
    /// unfolds the window.
    /// </summary>
    public class TutorialWindowCollapsedContent : MonoBehaviour
    {
        private Text _stepText;
        private Text _titleText;

        public void Initialize(TutorialWindow window)
        {
            _stepText = transform.Find<Text>("Step");
            _titleText = transform.Find<Text>("Title");
            var button = transform.Find<Button>("Expand");
            button.onClick.AddListener(() => window.SetCollapsed(false));
            ButtonHelper.Setup(button);
        }

        public void Invalidate(Tutorial tutorial)
        {
            _stepText.text = string.Format(S.TutorialWindowCollapsedStep, tutorial.CurrentStepIndex + 1, tutorial.TotalStepsCount);
            _titleText.text = tutorial.CurrentStep.Title;
        }
    }
}

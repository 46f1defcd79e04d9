using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Guide for the running tutorial at the top right: the current step's text and controls, or
    /// one line when folded. It follows the tutorial manager's step events and closes when no
    /// tutorial runs any more. Closing it by hand asks whether to stop the tutorial.
    /// </summary>
    public class TutorialWindow : RichWindow
    {
        private bool _collapsed;
        private TutorialWindowCollapsedContent _collapsedContent;
        private TutorialWindowContent _content;

        /// <summary>
        /// Reuses the open window if there is one, so at most one exists.
        /// </summary>
        public static TutorialWindow ShowUnique()
        {
            var window = UIManager.Current.FindWindow<TutorialWindow>();
            if (window == null)
            {
                window = UIManager.Current.CreateFrame<TutorialWindow>(Anchoring.TopRight, new Vector2(10f, 60f));
            }
            window.ShowOrHighlight();
            return window;
        }

        /// <summary>
        /// Asks before stopping the tutorial; on yes the tutorial ends, this window closes and,
        /// with showTutorials, the list of tutorials opens so another one can be picked.
        /// </summary>
        public void AskForStopTutorial(bool showTutorials)
        {
            Dialog.ShowConfirmation(S.SwitchTutorialConfirmation, () =>
            {
                LazyManager<TutorialManager>.Current.Tutorial = null;
                Close();
                if (showTutorials)
                {
                    TutorialsWindow.ShowUnique();
                }
            });
        }

        public void Invalidate()
        {
            var tutorial = LazyManager<TutorialManager>.Current.Tutorial;
            if (tutorial == null)
            {
                return;
            }
            Title = tutorial.Title;
            _content.Invalidate(tutorial);
            _collapsedContent.Invalidate(tutorial);
        }

        public void SetCollapsed(bool collapsed)
        {
            _collapsed = collapsed;
            _content.gameObject.SetActive(!collapsed);
            _collapsedContent.gameObject.SetActive(collapsed);
        }

        public override void TryClose()
        {
            AskForStopTutorial(false);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Width = 380f;
            Title = S.Tutorials;

            _content = Instantiate(R.Game.UI.TutorialWindow.TutorialWindowContent, ContentContainer);
            _content.Initialize(this);
            _collapsedContent = Instantiate(R.Game.UI.TutorialWindow.TutorialWindowCollapsedContent, ContentContainer);
            _collapsedContent.Initialize(this);
            SetCollapsed(false);

            LazyManager<TutorialManager>.Current.StepChanged += Invalidate;
            LazyManager<TutorialManager>.Current.StepCompleted += Invalidate;
            Invalidate();
        }

        protected internal override void OnClose()
        {
            base.OnClose();
            LazyManager<TutorialManager>.Current.StepChanged -= Invalidate;
            LazyManager<TutorialManager>.Current.StepCompleted -= Invalidate;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // The tutorial can end elsewhere (the tutorials list, loading a game).
            if (LazyManager<TutorialManager>.Current.Tutorial == null)
            {
                Close();
            }
        }
    }
}

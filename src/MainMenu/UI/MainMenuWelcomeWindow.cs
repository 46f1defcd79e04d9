/*
 * A welcome window that cannot be dragged and fills Root with its content prefab. Prepare collects
 * every child Panel and sets the strongest blur. Pointer enter and exit then start coroutines that
 * move the blur toward its weakest or strongest value over 0.1 s.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel;
using QuateRel.MainMenu.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.MainMenu.UI
{
    public class MainMenuWelcomeWindow : Window, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Filled in Prepare; SetBlur depends on this array, so Prepare must run before any pointer
        /// event.
        /// </summary>
        private Panel[] _panels;

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Passes 1 - t, so the blur heads toward 0.05 as t grows.
            StartCoroutine(CoroutineRunner.StartRepeat(0.1f, t => SetBlur(1 - t)));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            StartCoroutine(CoroutineRunner.StartRepeat(0.1f, t => SetBlur(t)));
        }

        public override void TryClose()
        {
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Draggable = false;

            Instantiate(R.MainMenu.UI.MainMenuWelcomeWindowContent, Root).Initialize();
        }

        protected override void Prepare()
        {
            base.Prepare();

            _panels = GetComponentsInChildren<Panel>();
            SetBlur(1);
        }

        private void SetBlur(float t)
        {
            foreach (var panel in _panels) {
                // Maps t onto the blur range: t = 1 gives 0.25, t = 0 gives 0.05, and t = 0.5
                // gives 0.15.
                panel.BlurAmount = Mathf.Lerp(0.05f, 0.25f, t);
            }
        }
    }
}

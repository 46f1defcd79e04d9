/*
 * Unity component on the UI root. On Awake it creates the UI camera and assigns it to the canvas,
 * then forwards Update and LateUpdate to its linked UIManager. Destroying it clears
 * UIManager.Current, and Render calls the required renderer with null.
 */
using UnityEngine;

namespace QuateRel.UI
{
    [RequireComponent(typeof(UIRenderer))]
    public class UIManagerBehaviour : MonoBehaviour
    {
        private UIRenderer _renderer;

        public static UIManagerBehaviour Current { get; private set; }

        public UIManager UIManager { get; set; }

        public void Awake()
        {
            Current = this;
            _renderer = GetComponent<UIRenderer>();
            var camera = Instantiate(R.Prefabs.UICamera);
            camera.name = "UICamera";
            GetComponent<Canvas>().worldCamera = camera;
        }

        public void OnDestroy()
        {
            UIManager.Deinitialize();
        }

        public void LateUpdate()
        {
            UIManager.LateUpdate();
        }

        public void Render()
        {
            _renderer.Render(null);
        }

        public void Update()
        {
            UIManager.Update();
        }
    }
}

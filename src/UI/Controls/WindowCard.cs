/*
 * Builds a clickable card with a vertical layout. The root gets a NonDrawingGraphic and a Button,
 * and clicks go to the virtual OnClick. A stretched shadow Image serves as the button's target
 * graphic. A stretched Content child with its own vertical layout is exposed as ContentContainer
 * for subclasses. The button is created before the shadow because its targetGraphic is then
 * pointed at that shadow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    public abstract class WindowCard : UIControl
    {
        protected Transform ContentContainer { get; private set; }

        protected internal override Transform Initialize()
        {
            var go = new GameObject("WindowCard");
            go.AddComponent<VerticalLayoutGroup>();

            var button = AddButton(go.transform);
            var shadow = AddShadow(go.transform);
            button.targetGraphic = shadow;

            AddContentContainer(go.transform);
            return go.transform;
        }

        private void AddContentContainer(Transform root)
        {
            // Subclasses add their content under this child.
            ContentContainer = LayoutHelper.AddUIChild(root, "Content").transform;
            ContentContainer.gameObject.AddComponent<VerticalLayoutGroup>();
            ContentContainer.Stretch();
        }

        protected virtual void OnClick()
        {
        }

        private Button AddButton(Transform root)
        {
            root.gameObject.AddComponent<NonDrawingGraphic>();

            var button = root.gameObject.AddComponent<Button>();
            var navigation = button.navigation;
            // With navigation off, keyboard or gamepad navigation never selects the card.
            navigation.mode = Navigation.Mode.None;
            button.navigation = navigation;
            button.colors = new ColorBlock()
            {
                normalColor = Color.white.WithAlpha(0.05f),
                highlightedColor = Color.white.WithAlpha(0.1f),
                pressedColor = Color.white.WithAlpha(0f),
                colorMultiplier = 1,
                fadeDuration = 0.1f
            };
            // The listener calls the virtual method, so a subclass override runs on each click.
            button.onClick.AddListener(OnClick);
            return button;
        }

        private Image AddShadow(Transform root)
        {
            var shadowImage = LayoutHelper.AddUIChild(root, "Shadow").AddComponent<Image>();
            shadowImage.rectTransform.MakeIgnoreLayout();
            shadowImage.sprite = R.Textures.UI.PanelRounded5Shadow;
            shadowImage.type = Image.Type.Sliced;
            shadowImage.color = Color.black;
            shadowImage.canvasRenderer.SetAlpha(0.05f);
            // With raycasts off, the shadow never catches pointer events meant for the card.
            shadowImage.raycastTarget = false;
            shadowImage.transform.Stretch(new RectOffset(-10, -10, -10, -10));
            return shadowImage;
        }
    }
}

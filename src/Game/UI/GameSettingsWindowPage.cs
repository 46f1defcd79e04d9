/*
 * Base for the settings window pages. A subclass calls InitializePage, which builds a scroll view
 * under the page with 28-pixel padding on the content background. It then passes the scroll
 * content to the subclass's InitializeInternal wrapped in a SettingsControl. HasFooter decides
 * which panel corners are rounded.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public abstract class GameSettingsWindowPage : MonoBehaviour
    {
        protected abstract bool HasFooter { get; }

        protected abstract void InitializeInternal(SettingsControl settingsControl);

        protected void InitializePage()
        {
            var scrollRect = Instantiate(R.UI.WindowScrollView, transform);
            scrollRect.content.GetComponent<LayoutGroup>().padding = new RectOffset(28, 28, 28, 28);
            var panel = scrollRect.gameObject.AddComponent<Panel>();
            panel.CornersType = PanelCornerType.Round10;
            panel.color = UIColors.Solid.ContentBackground;
            // Bottom corners are rounded only when the page has no footer.
            panel.EnabledCorners = HasFooter ? PanelCorners.None : PanelCorners.Bottom;
            var component = scrollRect.GetComponent<LayoutElement>();
            // A preferredHeight of -1 leaves the preferred height unset, and a flexible height of
            // 1 lets the scroll view take the remaining height, never below 50.
            component.preferredHeight = -1f;
            component.flexibleHeight = 1f;
            component.minHeight = 50f;
            // The auto-resizer is turned off so the LayoutElement values above set the scroll
            // view's height.
            scrollRect.gameObject.GetComponent<ScrollRectAutoResizer>().enabled = false;
            InitializeInternal(new SettingsControl(scrollRect.content));
        }
    }
}

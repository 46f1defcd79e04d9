/*
 * View for the Disabled state. Its button asks for confirmation before toggling the pack's enabled
 * flag and reloading the scene, and its label shows the disabled-state text.
 */
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItemDisabledView : PackBrowserItemStateView
    {
        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            GetComponent<Button>().onClick.AddListener(() => { item.TogglePackEnabledWithConfirmation(); });
            transform.Find<Text>("Text").text = S.PackBrowserItemStateDisabled;
        }
    }
}

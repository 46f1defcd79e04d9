/*
 * View for the Published state. Its button opens the publish window again so the pack can be
 * updated, and its label shows the published text.
 */
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItemPublishedView : PackBrowserItemStateView
    {
        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            GetComponent<Button>().onClick.AddListener(() => { item.PublishPack(); });
            transform.Find<Text>("Text").text = S.PackBrowserItemStatePublished;
        }
    }
}

/*
 * View for the NotPublished state. Its button opens the publish window for the pack, and its label
 * shows the not-published text.
 */
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItemNotPublishedView : PackBrowserItemStateView
    {
        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            GetComponent<Button>().onClick.AddListener(() => { item.PublishPack(); });
            transform.Find<Text>("Text").text = S.PackBrowserItemStateNotPublished;
        }
    }
}

/*
 * Builds one row of the asset selector list from an AssetInfo. Initialize fills the name label,
 * attaches a tooltip and a context menu to the row's first child, and makes a click run the
 * supplied action. The two viewport callbacks turn that same child on or off, so a row scrolled
 * out of view keeps its place but draws nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetLoading;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.AssetEditing
{
    public class AssetSelectorViewItem : MonoBehaviour, IScrollRectViewportAware
    {
        public void Initialize(AssetInfo assetInfo, Action action)
        {
            // Every visual part of the row lives under child 0, which is also the object the
            // viewport callbacks activate and deactivate.
            var viewport = transform.GetChild(0);
            viewport.Find("Name").GetComponent<Text>().text = assetInfo.Name;

            // The tooltip shows the asset's URI and file path.
            viewport.gameObject.AddComponent<TooltipTarget>().Set(null, assetInfo.Uri, assetInfo.FilePath, 1f);
            viewport.gameObject.AddComponent<ContextMenuTarget>().Setup(contextMenu =>
            {
                contextMenu.AddItem("Copy URI", () => Helper.SetClipboard(assetInfo.Uri));
                contextMenu.AddItem("Copy path", () => Helper.SetClipboard(assetInfo.FilePath));
                // The reveal entry is added only on platforms that report reveal support, so on
                // other platforms the menu holds just the two copy entries.
                if (FileUtils.IsRevealSupported)
                {
                    contextMenu.AddItem("Show in folder", () => FileUtils.Reveal(assetInfo.FilePath));
                }
            });

            // The action is captured once here, so each click runs the action given to the most
            // recent Initialize call.
            viewport.GetComponent<Button>().onClick.AddListener(() => action());
        }

        public void OnInsideViewport()
        {
            transform.GetChild(0).SetActive(true);
        }

        public void OnOutsideViewport()
        {
            transform.GetChild(0).SetActive(false);
        }
    }
}

/*
 * Base for the per-state views of a browser card. The card calls Initialize once, OnActivate on
 * each state switch, and RevealControls or HideControls on hover. OnActivate only reveals controls
 * when the pointer is already over the card, and the other hooks do nothing by default.
 */
using UnityEngine;

namespace QuateRel.AssetManagement.UI
{
    [DisallowMultipleComponent]
    public abstract class PackBrowserItemStateView : MonoBehaviour
    {
        public virtual void Initialize(PackBrowserItem item)
        {
        }

        public virtual void OnActivate(bool revealControls)
        {
            if (revealControls)
            {
                RevealControls();
            }
        }

        public virtual void RevealControls()
        {
        }

        public virtual void HideControls()
        {
        }

        /// <summary>
        /// Unity calls this each frame on active, enabled components; overrides must call base to
        /// keep any parent behaviour.
        /// </summary>
        public virtual void Update()
        {
        }
    }
}

/*
 * A centred modal window that shows a pack's details. ShowFor creates the frame, builds the
 * content from a prefab under Root, shows the window and adds an overlay. InitializeFrame fixes
 * the width at 580, disables dragging and sets priority 1002.
 */
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetManagement.UI
{
    public class PackDetailsWindow : Window
    {
        private PackDetailsWindowContent _content;

        public static PackDetailsWindow ShowFor(IPackDetails packDetails, Texture preview)
        {
            var window = UIManager.Current.CreateFrame<PackDetailsWindow>(Anchoring.Center);
            window.Initialize(packDetails, preview);
            window.Show();
            Overlay.ShowFor(window, true);
            return window;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Width = 580.0f;
            Draggable = false;
            Priority = 1002;
        }

        private void Initialize(IPackDetails packDetails, Texture preview)
        {
            // A fresh content instance is created from the prefab for each window and is given the
            // window so that its close button can close it.
            _content = Object.Instantiate(R.AssetManagement.PackDetailsWindowContent, Root);
            _content.Initialize(this, packDetails, preview);
        }
    }
}

/*
 * A tool that shows the paint window, limits UI input to layer 34 (the same value as
 * AssetPaintToolManager.UILayer) and pushes itself as an input handler while it is active.
 * Deactivate reverses these steps, and Escape clears the current tool.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class AssetPaintTool : ITool, IInputHandler
    {
        private AssetPaintToolUI _ui;

        public void Activate()
        {
            ShowUI();

            UIManager.Current.LayerMask = 34;
            LazyManager<InputManager>.Current.PushInputHandler(this);
        }

        public bool Deactivate(bool soft)
        {
            // A soft deactivation is refused while a world right-click is in progress, and the
            // tool stays active.
            if (soft && UIManager.Current.WorldRightMouseClick)
            {
                return false;
            }

            _ui.Close();

            // Restores the mask to int.MaxValue before the handler is popped, undoing both steps
            // of Activate.
            UIManager.Current.LayerMask = int.MaxValue;
            LazyManager<InputManager>.Current.PopInputHandler(this);

            return true;
        }

        public bool HandleInput(HotkeyValue hotkeyValue)
        {
            if (hotkeyValue.Code == KeyCode.Escape)
            {
                UIManager.Current.SetTool(null, false);
                return true;
            }

            return false;
        }

        public bool OnUpdate()
        {
            return false;
        }

        private void ShowUI()
        {
            var ui = Frame<AssetPaintToolUI>.Create();
            ui.Show();
            _ui = ui;
        }
    }
}

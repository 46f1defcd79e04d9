/*
 * One hotkey row: an upper-cased caption and a container of key prefabs. Create instantiates the
 * row and finds its Caption and KeysContainer children. Rows must therefore come from Create,
 * because the private Initialize is the only place those fields are set. Each AddKey overload
 * fills exactly one of the key's three sources and returns the row so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public class HotkeyPanelItem : MonoBehaviour
    {
        private Text _captionText;
        private Transform _keysContainer;

        private void Initialize()
        {
            _captionText = transform.Find<Text>("Caption");
            _keysContainer = transform.Find("KeysContainer");
        }

        public void SetCaption(DisplayString caption)
        {
            _captionText.text = caption.ToUpper();
        }

        public void SetCaption(string caption)
        {
            _captionText.text = caption.ToUpper();
        }

        public HotkeyPanelItem AddKey(Setting<Hotkey> setting)
        {
            var key = Instantiate(R.Game.UI.ModernUI.HotkeyPanelItemKey, _keysContainer);
            key.Initialize(setting, null, null);
            return this;
        }

        public HotkeyPanelItem AddKey(Hotkey hotkey)
        {
            var key = Instantiate(R.Game.UI.ModernUI.HotkeyPanelItemKey, _keysContainer);
            key.Initialize(null, hotkey, null);
            return this;
        }

        public HotkeyPanelItem AddKey(string value)
        {
            var key = Instantiate(R.Game.UI.ModernUI.HotkeyPanelItemKey, _keysContainer);
            key.Initialize(null, null, value);
            return this;
        }

        public static HotkeyPanelItem Create(Transform parent)
        {
            var item = Instantiate(R.Game.UI.ModernUI.HotkeyPanelItem, parent);
            item.Initialize();
            return item;
        }
    }
}

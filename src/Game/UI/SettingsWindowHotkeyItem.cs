/*
 * A settings row that binds one hotkey setting to two pickers, so the setting can hold two key
 * bindings. Its search text is the name plus the visible description.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public class SettingsWindowHotkeyItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        public Text DescriptionText;
        public Text NameText;
        public HotkeyPicker Value;
        public HotkeyPicker Value2;
        #region Implementation of ISettingsWindowFilterableItem

        public string GetFilterString()
        {
            string str = NameText.text;
            if (DescriptionText.gameObject.activeSelf)
            {
                str += DescriptionText.text;
            }
            return str;
        }

        #endregion

        /// <summary>
        /// A null description hides its object, which also keeps it out of GetFilterString.
        /// </summary>
        public void Initialize(string name, string description, Setting<Hotkey> setting)
        {
            NameText.text = name;
            DescriptionText.text = description;
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }

            // Both pickers edit the same setting, in slot 0 and slot 1.
            Value.Initialize(setting, 0);
            Value2.Initialize(setting, 1);
        }
    }
}

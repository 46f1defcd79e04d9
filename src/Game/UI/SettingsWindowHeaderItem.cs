/*
 * A section header row in the settings window that shows an upper-case title and an optional
 * description, which is hidden when null.
 */
using UnityEngine;
using UnityEngine.UI;
namespace QuateRel.Game.UI
{
    public class SettingsWindowHeaderItem : MonoBehaviour
    {
        public Text NameText;
        public Text DescriptionText;
        public void Initialize(string name)
        {
            Initialize(name, null);
        }
        public void Initialize(string name, string description)
        {
            NameText.text = name.ToUpper();
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
        }
    }
}

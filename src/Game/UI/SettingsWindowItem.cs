/*
 * A base for settings rows whose name and description texts are set in the Inspector. It remembers
 * whether a description is shown, and uses that flag instead of the object's active state when
 * building the search text.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
namespace QuateRel.Game.UI
{
    public abstract class SettingsWindowItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        [SerializeField]
        private Text _descriptionText;
        [SerializeField]
        private Text _displayNameText;
        private string _filterString;
        private bool _hasDescription;

        #region Implementation of ISettingsWindowFilterableItem

        public string GetFilterString()
        {
            string str = _displayNameText.text;
            if (_hasDescription)
            {
                str += _descriptionText.text;
            }
            return str;
        }

        #endregion

        /// <summary>
        /// A null description hides its text object, and the flag saved here decides whether
        /// GetFilterString includes the description.
        /// </summary>
        public void SetDescription(string description)
        {
            _descriptionText.text = description;
            _hasDescription = _descriptionText.SetActive(description != null);
        }
        public void SetDisplayName(string displayName)
        {
            _displayNameText.text = displayName;
        }
        /// <summary>
        /// Subclasses call this. Passing a null description hides the description and leaves it out
        /// of search.
        /// </summary>
        protected void Initialize(string displayName, string description)
        {
            _displayNameText.text = displayName;
            _descriptionText.text = description;
            SetDescription(description);
        }
    }
}

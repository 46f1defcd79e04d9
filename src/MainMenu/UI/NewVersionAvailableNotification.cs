/*
 * A clickable popup announcing a newer version. InitializeFrame instantiates the content into
 * ContentContainer. Initialize(newVersion) then fills the header and body text and makes the whole
 * content open the changelog page, so Initialize must run after InitializeFrame.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.MainMenu.UI
{
    public class NewVersionAvailableNotification : Popup
    {
        private Transform _content;

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Interactable = true;
            MaxWidth = 270;
            Background = Color.clear;

            _content = Instantiate(R.MainMenu.UI.NewVersionAvailableNotification, ContentContainer).transform;
        }

        public void Initialize(string newVersion)
        {
            // Boldifies the version string before inserting it into the localized header, then
            // upper-cases the whole result.
            _content.Find<Text>("Header/Text").text =
                S.MainMenuNewVersionAvailableNotificationHeader.Format(StringHelper.Boldify(newVersion)).ToUpper();
            _content.Find<Text>("Version/Text").text = S.MainMenuNewVersionAvailableNotificationText;
            // The button sits on the content root, so a click anywhere on the popup opens the
            // page.
            _content.GetComponent<Button>().onClick.AddListener(() => Helper.OpenUrl("https://game.example/changelog"));
        }
    }
}

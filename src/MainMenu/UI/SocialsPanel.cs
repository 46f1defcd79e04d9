/*
 * A popup of social and support links. InitializeFrame instantiates the content, sets two
 * upper-cased labels, and wires each button through SetupButton. Every button opens its fixed
 * address on click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.UI;

namespace QuateRel.MainMenu.UI
{
    public class SocialsPanel : Popup
    {
        private Transform _content;

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Interactable = true;
            Background = Color.clear;
            Priority = 0;

            _content = Instantiate(R.MainMenu.UI.Socials, ContentContainer).transform;
            _content.Find<Text>("Discord/Text").text = S.MainMenuSocialsJoinOurCommunity.ToUpper();
            _content.Find<Text>("Support/Text").text = S.MainMenuSocialsSupportDevelopment.ToUpper();

            // This button and Support pass showHint false, so they get no tooltip; both have their
            // own text labels set above.
            SetupButton("Discord", "https://chat.example/join", false);
            SetupButton("Other/Steam", "https://store.example/app/game");
            SetupButton("Other/Twitter", "https://microblog.example/game");
            SetupButton("Other/Facebook", "https://social.example/game");
            SetupButton("Other/VK", "https://network.example/game");
            SetupButton("Other/Reddit", "https://forum.example/r/game");
            SetupButton("Other/Web", "https://game.example");
            SetupButton("Support", "https://game.example/donate", false);
        }

        private void SetupButton(string name, string url, bool showHint = true)
        {
            // The name is a child path relative to _content, for example "Other/Web".
            var button = _content.Find<Button>(name);
            button.onClick.AddListener(() => Helper.OpenUrl(url));

            if (showHint) {
                // The tooltip shows the raw address that the button opens.
                Tooltip.For(button, url);
            }
        }

        private string GetTrackKey(string name)
        {
            return name.Split('/').Last().ToLower();
        }
    }
}

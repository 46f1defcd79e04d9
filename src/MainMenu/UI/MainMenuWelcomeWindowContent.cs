/*
 * Fills the welcome window with localized text. Initialize sets the header title, finds the
 * RichView under the scroll content, and then calls Fill. Fill adds paragraphs interleaved with
 * three groups of buttons, and each button opens an external page through Helper.OpenUrl. The
 * order of the arguments to Add is the order shown on screen.
 */
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.MainMenu.UI
{
    public class MainMenuWelcomeWindowContent : MonoBehaviour
    {
        private RichView _richView;

        public void Initialize()
        {
            transform.Find<UnityEngine.UI.Text>("Header/Title").text = S.MainMenuWelcomeWindowTitle;
            // Fill writes into this view, so it must be found before Fill is called.
            _richView = transform.Find<RichView>("Body/ScrollView/Viewport/Content");
            Fill();
        }

        private void Fill()
        {
            // Strings and ButtonGroups alternate: three paragraphs, then a group of two, then one
            // paragraph, a group of three, one paragraph and a final group of three. Buttons in
            // the first two groups pass an explicit colour string to ColorHelper.FromHexString;
            // the last group uses the Button constructor without a colour argument. Each button's
            // click lambda calls Helper.OpenUrl with its own fixed address.
            _richView.Add(S.MainMenuWelcomeWindowContent1,
                S.MainMenuWelcomeWindowContent2,
                S.MainMenuWelcomeWindowContent3,
                new RichView.ButtonGroup(
                    new RichView.Button(S.MainMenuWelcomeWindowContent4, FontIcon.FaSolid("\uF188"), ColorHelper.FromHexString("e10808b2"),
                        () => Helper.OpenUrl("https://issues.example/issues")),
                    new RichView.Button(S.MainMenuWelcomeWindowContent5, FontIcon.FaBrands("\uF392"), ColorHelper.FromHexString("1f4dc5b2"),
                        () => Helper.OpenUrl("https://chat.example/invite"))
                ),
                S.MainMenuWelcomeWindowContent6,
                new RichView.ButtonGroup(
                    new RichView.Button(S.MainMenuWelcomeWindowContent7, FontIcon.FaSolid("\uF005"), ColorHelper.FromHexString("329323b2"),
                        () => Helper.OpenUrl("https://game.example/changelog")),
                    new RichView.Button(S.MainMenuWelcomeWindowContent8, FontIcon.FaBrands("\uF181"), ColorHelper.FromHexString("096afbb2"),
                        () => Helper.OpenUrl("https://game.example/roadmap")),
                    new RichView.Button(S.MainMenuWelcomeWindowContent9, FontIcon.FaSolid("\uF0EB"), ColorHelper.FromHexString("532c84b2"),
                        () => Helper.OpenUrl("https://issues.example/discussions"))
                ),
                S.MainMenuWelcomeWindowContent10,
                new RichView.ButtonGroup(
                    new RichView.Button(S.MainMenuWelcomeWindowContent11, FontIcon.FaSolid("\uF02D"),
                        () => Helper.OpenUrl("https://wiki.example/Wiki")),
                    new RichView.Button(S.MainMenuWelcomeWindowContent12, FontIcon.FaSolid("\uF5AA"),
                        () => Helper.OpenUrl("https://docs.game.example")),
                    new RichView.Button(S.MainMenuWelcomeWindowContent13, FontIcon.FaSolid("\uF086"),
                        () => Helper.OpenUrl("http://translate.game.example/"))
                )
            );
        }
    }
}

/*
 * Builds the pinned modal window that introduces the Xmas feature. InitializeFrame sets the
 * window's width, priority, padding and spacing, fills the body through InitializeContents, and
 * then adds a primary button and a corner close button that both call Close. OnClose runs the base
 * close handling and then changes the toolbar selection, so dismissing the window leads straight
 * to a toolbar entry.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Game.UI.ModernUI;
using QuateRel.Localization;
using QuateRel.UI;
using QuateRel.UI.Controls;
using static QuateRel.UI.Controls.RichView;
using QuateRel.UI.Windows;
using Button = QuateRel.UI.Controls.RichView.Button;
using Image = QuateRel.UI.Controls.RichView.Image;

namespace QuateRel.Xmas.UI
{
    public class XmasIntroWindow : ModalRichViewWindow
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Pinned = true;

            Priority = 150;

            Width = 448f;

            ((VerticalLayoutGroup)WindowContent.transform.Find<VerticalLayoutGroup>("Header")).padding =
                new RectOffset(48, 48, 32, 18);

            Contents.padding = new RectOffset(48, 48, 24, 24);

            Contents.spacing = 14f;

            // Raises the height the scroll area may grow to, so the intro text and image can fit
            // without scrolling.
            transform.GetComponentInChildren<ScrollRectAutoResizer>().MaxHeight = 2000;

            InitializeContents();

            AddControl(new WindowPrimaryActionButton(S.GotIt, Close), WindowContent);
            WindowControlsHelper.AddCloseButton(Root, Close, Color.black);
        }

        protected internal override void OnClose()
        {
            base.OnClose();

            // Runs after the base close handling, so the window is already closed when the
            // selection changes.
            Toolbar.Current.Select(4, 5);
        }

        private void InitializeContents()
        {
            // The title spans two upper-cased lines, and only the first is bold.
            Title = StringHelper.Boldify(S.XmasIntroWindowTitle1.ToUpper()) + "\n" + S.XmasIntroWindowTitle2.ToUpper();

            Contents.Add(S.XmasIntroWindowText1);
            Contents.Add(new Image("base/xmas_intro.png"));
            Contents.Add(S.XmasIntroWindowText2);
            Contents.Add(S.XmasIntroWindowText3);

            // The last entry is a button with a brand icon and a tinted background that opens an
            // external URL.
            Contents.Add(new Button(S.MainMenuWelcomeWindowContent5, FontIcon.FaBrands("\uF392"),
                ColorHelper.FromHexString("1f4dc5b2"), () => Helper.OpenUrl("https://discord.gg/example")));
        }
    }
}

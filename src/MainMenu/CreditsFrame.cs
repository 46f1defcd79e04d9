/*
 * Credits frame: on initialization it instantiates the credits content prefab under itself. On
 * show it starts the content's fade-in, and both showing and closing move the soundtrack to its
 * next track.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.MainMenu {
    public class CreditsFrame : Frame {
        protected internal override void InitializeFrame() {
            base.InitializeFrame();

            _content = Instantiate(R.MainMenu.UI.CreditsFrameContent, transform);
        }

        protected internal override void OnClose() {
            base.OnClose();

            LazyManager<SoundtrackPlayer>.Current.PlayNextTrack();
        }

        protected override void OnShow() {
            base.OnShow();

            _content.OnShow();
            LazyManager<SoundtrackPlayer>.Current.PlayNextTrack();
        }

        private CreditsFrameContent _content;
    }
}

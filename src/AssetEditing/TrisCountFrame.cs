/*
 * Shows text set from outside in a frame. InitializeFrame places a TrisCountText prefab instance
 * under it, and SetTrisCountText needs that to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class TrisCountFrame : Frame
    {
        private Text _text;

        public void SetTrisCountText(string text)
        {
            _text.text = text;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            _text = Instantiate(R.AssetEditing.TrisCountText, transform);
        }
    }
}

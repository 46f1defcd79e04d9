/*
 * Instantiates the version text and shows the current build version as a major.minor.build string.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.MainMenu.UI
{
    public class VersionFrame : ContentFrame
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Instantiate(R.MainMenu.UI.VersionFrameContent, transform).text = BuildVersion.Current.ToMajorMinorBuildString();
        }
    }
}

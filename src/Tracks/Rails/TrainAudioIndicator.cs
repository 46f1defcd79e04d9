/*
 * Shows a debug overlay above a TrainAudio with one label per AudioSource on its GameObject,
 * giving the clip name, volume and pitch. For instantiates a label from the template for each
 * source and registers the indicator on the debug layer. InvalidateContent hides labels whose
 * source is stopped or nearly silent, and refreshes the text of the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class TrainAudioIndicator : WorldIndicator
    {
        public Text Template;
        private List<AudioSourceInfo> _items = new List<AudioSourceInfo>();
        private TrainAudio _trainAudio;

        public static TrainAudioIndicator For(TrainAudio trainAudio)
        {
            var indicator = Instantiate(R.Prefabs.TrainAudioIndicator);
            indicator._trainAudio = trainAudio;
            var sources = indicator._trainAudio.GetComponents<AudioSource>();
            foreach (var source in sources)
            {
                var label = Instantiate(indicator.Template, indicator.transform);
                label.gameObject.SetActive(true);
                indicator._items.Add(new AudioSourceInfo
                {
                    AudioSource = source,
                    Label = label
                });
            }

            indicator.InvalidateContent();
            Manager<IndicatorManager>.Current.AddIndicator(indicator, Manager<IndicatorHelper>.Current.DebugLayer);
            return indicator;
        }

        protected override void InvalidateContent()
        {
            foreach (var item in _items)
            {
                // A label shows only while its source is playing above volume 0.01.
                var valid = item.AudioSource.isPlaying && item.AudioSource.volume > 0.01f;
                item.Label.gameObject.SetActive(valid);
                if (!valid) continue;
                // Substring(1) drops the first character, so a volume of 0.35 is shown as ".35".
                var volume = Math.Round(item.AudioSource.volume, 2).ToString(CultureInfo.InvariantCulture).Substring(1);
                var pitch = Math.Round(item.AudioSource.pitch, 2).ToString(CultureInfo.InvariantCulture);
                item.Label.text = item.AudioSource.clip.name + " " + volume + " " + pitch;
                item.Label.color = ColorHelper.FromObject(item.AudioSource.clip.name);
            }
        }

        protected override Vector3 GetWorldPosition()
        {
            // The label floats 1.7 units above the audio object.
            return _trainAudio.transform.position + Vector3.up * 1.7f;
        }

        public override bool IsVisible => DebugSettings.TrainAudioDebug;

        private struct AudioSourceInfo
        {
            public Text Label;
            public AudioSource AudioSource;
        }
    }
}

/*
 * Shows one labelled value in the company window, with an optional trend icon. Initialize stores
 * the providers and hides the icon when no trend provider is given. Each Invalidate calls the
 * value provider and, when present, the trend provider: true shows the TriangleUp icon in the
 * positive color, and false shows TriangleDown in the negative color.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class CompanyWindowInformationItem : MonoBehaviour, ICompanyWindowInvalidatableItem
    {
        private Text _valueText;
        private Text _trendIcon;
        private Func<string> _valueProvider;
        private Func<bool> _trendProvider;

        public void Initialize(DisplayString header, Func<string> valueProvider, Func<bool> trendProvider)
        {
            transform.Find<Text>("Header").text = header.ToUpper();
            _valueText = transform.Find<Text>("Value");
            _trendIcon = transform.Find<Text>("Value/TrendIcon");

            _valueProvider = valueProvider;
            _trendProvider = trendProvider;

            _trendIcon.SetActive(trendProvider != null);
        }

        public void Invalidate()
        {
            _valueText.text = _valueProvider();

            if (_trendProvider != null)
            {
                var trend = _trendProvider();
                _trendIcon.text = trend ? I.TriangleUp : I.TriangleDown;
                _trendIcon.color = trend ? UIColors.Solid.TrendPositiveColor : UIColors.Solid.TrendNegativeColor;
            }
        }
    }
}

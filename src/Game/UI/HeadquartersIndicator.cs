/*
 * Floating label for the headquarters. It shows the company name on a badge tinted in the company
 * colour, sits at the headquarters' hint position, and opens its building window on click.
 * Initialize subscribes to the company's colour and name changes to mark the content dirty, and
 * OnRemove removes those same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class HeadquartersIndicator : LabelIndicator
    {
        private Headquarters _headquarters;
        private Text _nameText;

        public override bool IsVisible => GetIsVisible();

        public static HeadquartersIndicator For(Headquarters headquarters)
        {
            var indicator = Create<HeadquartersIndicator>();
            indicator.Initialize(headquarters);
            return indicator;
        }

        protected override Vector3 GetWorldPosition()
        {
            return _headquarters.HintPosition;
        }

        protected override void InvalidateContent()
        {
            BadgeLabelComponent.BackgroundColor = Company.Current.Color;
            _nameText.text = Company.Current.Name;
        }

        protected override void OnClick()
        {
            LazyManager<BuildingUIManager>.Current.ShowWindow(_headquarters, true);
        }

        private bool GetIsVisible()
        {
            // A forced visibility for this indicator takes precedence over the general setting for
            // other indicators.
            if (LazyManager<ForceIndicatorVisibilityManager>.Current.IsForced(this, out var isVisible))
                return isVisible;
            return LazyManager<VisibilitySettings>.Current.OtherIndicators.IsVisible();
        }

        private void Initialize(Headquarters headquarters)
        {
            _headquarters = headquarters;
            var badgeElements = BadgeLabelComponent.AddBadge(I.City2, null);
            _nameText = badgeElements.Text;
            InvalidateContent();
            // These subscriptions must stay paired with the removals in OnRemove, or the company
            // keeps calling into an indicator that has been removed.
            Company.Current.ColorChanged += MarkContentDirty;
            Company.Current.NameChanged += MarkContentDirty;
        }

        protected internal override void OnRemove()
        {
            base.OnRemove();
            Company.Current.ColorChanged -= MarkContentDirty;
            Company.Current.NameChanged -= MarkContentDirty;
        }
    }
}

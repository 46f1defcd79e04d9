/*
 * Base for stats tabs: subclasses supply the person and redraw their stats for a timespan in
 * Invalidate. The base stores the timespan picked in ModePicker and calls Invalidate with it on
 * each pick, on tab selection and on a timed refresh. It also fills the person header, giving
 * non-player persons a distinct background and a supporter button.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public abstract class WindowStatsView : MonoBehaviour, IWindowTabSelectHandler
    {
        public StatsTimespanPicker ModePicker;
        public UnityEngine.UI.Graphic PersonBackground;
        public Text PersonText;
        public Button OpenDonateUrlButton;

        public abstract void Invalidate(StatsTimespan timespan);

        public void OnSelect()
        {
            Invalidate(_timespan);
        }

        protected abstract Person GetPerson();

        /// <summary>
        /// Holds the enum's default value until the picker reports a choice, so any earlier
        /// Invalidate call uses that default.
        /// </summary>
        private StatsTimespan _timespan;

        private Color? GetPersonBackgroundColor()
        {
            if (GetPerson().Type != PersonType.Player)
            {
                return ColorHelper.FromHexString("ffd900");
            }

            return null;
        }

        private void Start()
        {
            ModePicker.Initialize(timespan =>
            {
                _timespan = timespan;
                Invalidate(timespan);
            }, PickerBehavior.DropdownToRight);

            var person = GetPerson();
            PersonText.text = person.Name;
            var personColor = GetPersonBackgroundColor();
            if (personColor != null)
            {
                PersonBackground.color = personColor.Value;
            }

            // The supporter button appears only for non-player persons; its click handler opens a
            // fixed link through Helper.OpenUrl.
            OpenDonateUrlButton.gameObject.SetActive(person.Type != PersonType.Player);
            Tooltip.For(OpenDonateUrlButton, S.SupporterTooltip, 0);
        }

        public void OnOpenDonateUrl()
        {
            Helper.OpenUrl("https://studio.example/donate");
        }

        private void Update()
        {
            // The refresh is throttled through TimeHelper.OncePerUnscaledTime(.5) rather than
            // redrawing on every frame.
            if (TimeHelper.OncePerUnscaledTime(.5))
            {
                Invalidate(_timespan);
            }
        }
    }
}

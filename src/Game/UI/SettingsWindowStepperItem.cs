/*
 * A settings row that shows a name with no description, and hands a value reader and previous/next
 * actions to its SettingsStepper.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
namespace QuateRel.Game.UI
{
    public class SettingsWindowStepperItem : SettingsWindowItem
    {
        [SerializeField]
        private SettingsStepper _stepper;
        public SettingsStepper Stepper => _stepper;
        /// <summary>
        /// All four arguments are checked for null before anything is changed, so a failed call
        /// leaves the row untouched.
        /// </summary>
        public void Initialize([NotNull] string displayName, [NotNull] Func<object> value, [NotNull] Action prev, [NotNull] Action next)
        {
            if (displayName == null)
            {
                throw new ArgumentNullException("displayName");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (prev == null)
            {
                throw new ArgumentNullException("prev");
            }
            if (next == null)
            {
                throw new ArgumentNullException("next");
            }
            // Passing null hides the description, so the row shows only its name.
            Initialize(displayName, null);
            _stepper.Initialize(value, prev, next);
        }
    }
}

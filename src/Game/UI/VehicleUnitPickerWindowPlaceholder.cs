/*
 * Provides a placeholder panel with a reset-filters button. Initialize sets its texts and stores
 * the callback that ResetFilters invokes. Each time the panel is enabled, OnEnable picks one of
 * three icons at random.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public class VehicleUnitPickerWindowPlaceholder : MonoBehaviour
    {
        public Text Text;
        public Text IconText;

        private Action _resetFiltersCallback;

        public void Initialize(Action resetFiltersCallback)
        {
            _resetFiltersCallback = resetFiltersCallback;

            transform.Find<Text>("Button/Text").text = S.VehicleUnitPickerResetFilters.ToUpper();
            transform.Find<Text>("Text").text = S.VehicleUnitPickerPlaceholder;
        }

        public void OnEnable()
        {
            IconText.text = new[] { "\uF5B4", "\uF5B3", "\uF57A" }.Random();
        }

        public void ResetFilters()
        {
            // Initialize must run first, because the stored callback is invoked without a null
            // check.
            _resetFiltersCallback();
        }
    }
}

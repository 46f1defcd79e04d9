/*
 * Fills one row of the behavior popup with its icon, upper-cased name and description, tints the
 * icon in the current company's color when selected, and runs the callback on click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabStationBehaviorPropertyPickerItem : MonoBehaviour
    {
        public void Initialize(FontIcon icon, DisplayString name, DisplayString description, bool selected, Action callback)
        {
            var prefixText = transform.Find<Text>("Icon");
            prefixText.SetFontIcon(icon);
            // Unselected rows keep the prefab's icon color.
            if (selected) prefixText.color = Company.Current.Color;

            transform.Find<Text>("Wrapper/Name").text = name.ToUpper();
            transform.Find<Text>("Wrapper/Description").text = description;

            var button = GetComponent<Button>();
            button.onClick.AddListener(() => callback());
        }
    }
}

/*
 * Fills one traverse-order picker row with an icon, an upper-cased name and a description. When
 * the row is selected, the icon takes the current company's colour, and a click runs the given
 * callback.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabTraverseOrderPickerItem : MonoBehaviour
    {
        public void Initialize([NotNull] FontIcon icon, DisplayString name,
            DisplayString description, bool selected, [NotNull] Action callback)
        {
            var iconText = transform.Find<Text>("Icon");
            iconText.SetFontIcon(icon);

            if (selected)
            {
                // An unselected row keeps the prefab's icon colour.
                iconText.color = Company.Current.Color;
            }

            transform.Find<Text>("Wrapper/Name").text = name.ToUpper();
            transform.Find<Text>("Wrapper/Description").text = description;

            var button = GetComponent<Button>();
            button.onClick.AddListener(() => callback());
        }
    }
}

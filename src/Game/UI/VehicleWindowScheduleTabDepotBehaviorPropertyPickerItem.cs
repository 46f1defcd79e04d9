/*
 * One row of the depot-behavior picker: sets the icon, the uppercased name and the description,
 * tints the icon with the current company's color when selected, and runs the callback when the
 * button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI {
	public class VehicleWindowScheduleTabDepotBehaviorPropertyPickerItem : MonoBehaviour {
		public void Initialize(FontIcon icon, DisplayString name, DisplayString description, bool selected, System.Action callback) {
			var iconText = transform.Find<Text>("Icon");
			iconText.SetFontIcon(icon);

			if (selected) {
				iconText.color = Company.Current.Color;
			}

			transform.Find<Text>("Wrapper/Name").text = name.ToUpper();
			transform.Find<Text>("Wrapper/Description").text = description;

			var button = GetComponent<Button>();
			// A listener is added on every call, so calling Initialize twice would register the
			// callback twice.
			button.onClick.AddListener(() => callback());
		}
	}
}

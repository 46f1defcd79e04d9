/*
 * Row for a city in the region details window: name, type in upper case, and a population label
 * that TextSetter.Realtime keeps updated. When the row is interactible, a click moves the game
 * camera to the surface at the city's position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI {
  public class RegionDetailsWindowCityItem : MonoBehaviour {

    #region Inspector

    public Text CityName;

    public Text PopulationText;

    public Text TypeText;

    public Button Button;

    #endregion

    public void Initalize(City city, bool interactible) {
      CityName.text = city.Name;

      TextSetter.Realtime(PopulationText, () => city.Population.ToString(), 10);
      TypeText.text = city.Type.GetDisplayName().ToUpper();

      // The button is disabled and left without a listener when interactible is false, so the row
      // is display only.
      Button.interactable = interactible;
      if (interactible) {
        Button.onClick.AddListener(() => GameCameraViewHelper.TryGoTo(Manager<WorldManager>.Current.GetSurface(city.Position), 70));
      }
    }
  }
}

/*
 * List row showing a device's name in upper case beside the icon rendered for the given building
 * recipe.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;

namespace QuateRel.Game.UI {
  public class RecipePopupDeviceListItem : MonoBehaviour {
    public void Initialize(Device device, BuildingRecipe recipe) {
      transform.Find<Image>("ThumbContainer/Thumb").sprite = LazyManager<IconRenderer>.Current.GetBuildingRecipeIcon(recipe);
      transform.Find<Text>("Name").text                    = device.DisplayName.ToUpper();
    }
  }
}

/*
 * Fills a recipe item slot: shows it and sets the item icon, simplified count, capital-letter
 * index and tooltip. It also sets a probability label when the prefab has one.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class ItemResourceView : MonoBehaviour
  {
    public void SetIndexName(int indexName) => this.transform.Find<Text>("Border/Corner/IndexName").text = indexName.ToCapitalLetter();

    public virtual void Show(RecipeItem recipeItem)
    {
      this.gameObject.SetActive(true);
      RawImage rawImage = this.transform.Find<RawImage>("Background/Image");
      rawImage.gameObject.SetActive(true);
      RawSprite rawItemIcon = LazyManager<IconRenderer>.Current.GetRawItemIcon(recipeItem.Item);
      rawImage.SetSpriteAndResizeHorizontally(rawItemIcon);
      this.transform.Find<Text>("Background/BackgroundCounter/ValueText").text = recipeItem.Count.Simplify();
      this.transform.Find<Text>("Border/Corner/IndexName").text = recipeItem.Index.ToCapitalLetter();
      // ProbabilityText is optional. When present it is shown only for a chance below 1, so 0.25
      // is shown while 1 hides it.
      Transform transform = this.transform.Find("ProbabilityText");
      if ((Object) transform != (Object) null)
      {
        transform.GetComponent<Text>().text = recipeItem.Probability.ToPercentString();
        transform.SetActive(recipeItem.Probability < 1f);
      }
      // The count is cast to int for the tooltip, so a fractional count loses its fraction there,
      // while the counter text uses Simplify.
      this.GetComponent<TooltipTarget>().Text = StringHelper.FormatCountString((string) recipeItem.Item.DisplayName, (int) recipeItem.Count);
    }
  }
}

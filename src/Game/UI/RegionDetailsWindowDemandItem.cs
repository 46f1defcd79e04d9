/*
 * Shows one demanded item as an icon with a count badge and a tooltip. When interactive, each
 * click moves the camera to the store of the next demand in the group, cycling round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class RegionDetailsWindowDemandItem : MonoBehaviour
	{
		public RawImage Thumb;
		public Transform CountContainer;
		public Text CountText;
		public Button Button;

		/// <summary>
		/// Click counter; taken modulo the demand count, it picks the store, so with three demands
		/// the clicks visit 0, 1, 2, 0.
		/// </summary>
		private int _i;

		public void Initalize(List<CityDemand> demands, int count, bool interactible)
		{
			var demand = demands[0];
			Thumb.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(demand.Item));

			// The badge appears only for counts above one.
			CountContainer.SetActive(count > 1);
			CountText.text = count.ToString();

			Tooltip.For(this, demand.Item.DisplayName);

			Button.interactable = interactible;
			if (interactible)
			{
				Button.onClick.AddListener(delegate
				{
					GameCameraViewHelper.TryGoTo(demands[_i++ % demands.Count].Store, 70f);
				});
			}
		}
	}
}

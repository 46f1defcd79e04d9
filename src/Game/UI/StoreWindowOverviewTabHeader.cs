/*
 * Fills the overview header once: the store building's icon looked up by asset id with "default",
 * the demands label, and a fixed 1 over 1 fraction as the demands value.
 */
using System;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabHeader : MonoBehaviour
	{
		public void Initialize(StoreWindow window)
		{
			transform.Find<Image>("Thumb").sprite = LazyManager<IconRenderer>.Current.GetBuildingIcon(window.Demand.Store.AssetId, "default");
			transform.Find<Text>("Demands/Label").text = S.StoreWindowOverviewDemands.ToUpper();
			transform.Find<Text>("Demands/Value").text = StringHelper.FormatFractionString(1, 1, UIColors.Solid.SubtleText);
		}
	}
}

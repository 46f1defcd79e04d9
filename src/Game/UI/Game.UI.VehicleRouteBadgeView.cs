/*
 * Draws a route name badge with upper-cased text. When a colour is given, it fills the background
 * with that colour and shows white text. With no colour, it shows only an outline and dimmer text.
 * The route overload maps a null route to the fallback label with no colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	// Token: 0x020004EB RID: 1259
	public class VehicleRouteBadgeView : MonoBehaviour
	{
		// Token: 0x06001A6c RID: 6764 RVA: 0x000B81A0 File Offset: 0x000B63A0
		public void Initialize(string text, Color? backgroundColor = null)
		{
			Graphic component = base.transform.Find<Graphic>("Stroke");
			Graphic component2 = base.transform.Find<Graphic>("Background");
			Text component3 = base.transform.Find<Text>("Name");
			component3.text = text.ToUpper();
			component3.color = ((backgroundColor != null) ? Color.white : UIColors.Solid.SemiTransparentText);
			// The early return keeps the outline-only styling for the case where no colour was
			// given.
			if (backgroundColor != null)
			{
				component.SetActive(false);
				component2.color = backgroundColor.Value;
				component2.SetActive(true);
				return;
			}
			component.SetActive(true);
			component2.SetActive(false);
		}

		// Token: 0x06001A6D RID: 6765 RVA: 0x000B8263 File Offset: 0x000B6463
		public void Initialize(VehicleRoute route)
		{
			// A null route gives a null colour, so it takes the outline styling. Otherwise the
			// route's own name and colour are passed on.
			this.Initialize(route?.Name ?? (string)S.IndividualRoute, (route != null) ? new Color?(route.Color) : null);
		}
	}
}

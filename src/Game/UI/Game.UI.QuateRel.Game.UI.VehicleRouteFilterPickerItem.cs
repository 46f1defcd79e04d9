/*
 * Builds one row of a route filter list. A real route shows its name on a background in the
 * route's colour, with its vehicle count. A null route shows a fallback label with only an outline
 * and no count. Whether the row looks selected is read from the supplied provider, once during
 * setup and again after each click once the click callback has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	// Token: 0x02000504 RID: 1284
	public class VehicleRouteFilterPickerItem : MonoBehaviour
	{
		// Token: 0x06001A90 RID: 6800 RVA: 0x000B8D98 File Offset: 0x000B6F98
		public void Initialize(VehicleRoute route, Func<bool> selectedValueProvider, Action callback)
		{
			// Stored for InvalidateSelected, which calls it on every refresh, so it must not be
			// null.
			this._selectedValueProvider = selectedValueProvider;
			Graphic component = base.transform.Find<Graphic>("NameWrapper/Stroke");
			Graphic component2 = base.transform.Find<Graphic>("NameWrapper/Background");
			Text component3 = base.transform.Find<Text>("NameWrapper/Name");
			// A null route uses the S.IndividualRoute text instead of a name, and both cases are
			// upper-cased.
			component3.text = (route?.Name ?? (string)S.IndividualRoute).ToUpper();
			component3.color = ((route != null) ? Color.white : UIColors.Solid.SemiTransparentText);
			if (route != null)
			{
				// For a real route, the filled background replaces the outline.
				component.SetActive(false);
				component2.color = route.Color;
				component2.SetActive(true);
				Text component4 = base.transform.Find<Text>("Vehicles/Icon");
				Text component5 = base.transform.Find<Text>("Vehicles/Text");
				int count = route.Vehicles.Count;
				// The count is formatted by StringHelper.Nicify.
				component5.text = StringHelper.Nicify(count);
				// With zero vehicles, both the icon and the count text take the destructive
				// colour. Any other count keeps the colours already on those elements.
				if (count == 0)
				{
					component5.color = (component4.color = UIColors.Popup.DestructiveActionText);
				}
			}
			else
			{
				component.SetActive(true);
				component2.SetActive(false);
				// The whole vehicle count group is hidden because a null route has no count to
				// show.
				base.transform.Find("Vehicles").SetActive(false);
			}
			// Both markers must be found before InvalidateSelected runs, because it uses them
			// directly.
			this._deselected = base.transform.Find("Deselected");
			this._selected = base.transform.Find("Selected");
			this.InvalidateSelected();
			base.GetComponent<Button>().onClick.AddListener(delegate()
			{
				// The callback runs first so that the refresh reads the provider after the
				// callback has changed the selection.
				callback();
				this.InvalidateSelected();
			});
		}

		// Token: 0x06001A91 RID: 6801 RVA: 0x000B8F24 File Offset: 0x000B7124
		private void InvalidateSelected()
		{
			// Exactly one of the two markers is active: Selected when the provider returns true,
			// Deselected otherwise.
			bool flag = this._selectedValueProvider();
			this._selected.SetActive(flag);
			this._deselected.SetActive(!flag);
		}

		// Token: 0x0400114F RID: 4431
		private Transform _deselected;

		// Token: 0x04001150 RID: 4432
		private Transform _selected;

		// Token: 0x04001151 RID: 4433
		private Func<bool> _selectedValueProvider;
	}
}

/*
 * Fills the route filter picker's scroll list. The null route row comes first, then every route of
 * the given vehicle type, ordered by the route-name comparer. Each row gets closures bound to its
 * own route, used both to ask whether it is selected and to report a click. The reset button runs
 * resetCallback and then closes the picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
	// Token: 0x02000503 RID: 1283
	public class VehicleRouteFilterPickerContent : MonoBehaviour
	{
		// Token: 0x06001A8D RID: 6797 RVA: 0x000B8BDC File Offset: 0x000B6DDC
		public void Initialize(VehicleRouteFilterPicker picker, VehicleType vehicleType, Func<VehicleRoute, bool> selectedRoutesPredicate, Action<VehicleRoute> callback, Action resetCallback)
		{
			// This must be set before any InstantiateItem call, because new rows are parented
			// under it.
			this._itemsContainer = base.transform.Find<ScrollRect>("ScrollView").content;
			base.transform.Find<Text>("ResetButton/Text").text = S.ResetFilter;
			base.transform.Find<Button>("ResetButton").onClick.AddListener(delegate()
			{
				resetCallback();
				picker.Close();
			});
			// ToList copies the routes as they are at this moment. The list of rows is built only
			// once, in this call.
			List<VehicleRoute> list = LazyManager<VehicleRouteManager>.Current.Routes.ToList();
			List<VehicleRoute> list2 = (from x in list.Where((VehicleRoute x) => x.VehicleType == vehicleType)
			select x).OrderBy((VehicleRoute x) => x, AlphanumericComparers.VehicleRouteByName).ToList<VehicleRoute>();
			// Created before the loop, so the null route row is the first child and sits at the
			// top.
			this.InstantiateItem().Initialize(null, () => selectedRoutesPredicate(null), delegate()
			{
				callback(null);
			});
			foreach (VehicleRoute route in list2)
			{
				// Each foreach iteration has its own route variable, so every row's closures refer
				// to that row's route.
				this.InstantiateItem().Initialize(route, () => selectedRoutesPredicate(route), delegate()
				{
					callback(route);
				});
			}
		}

		// Token: 0x06001A8E RID: 6798 RVA: 0x000B8D54 File Offset: 0x000B6F54
		private VehicleRouteFilterPickerItem InstantiateItem()
		{
			// Clones the row template as the last child of the scroll content.
			return UnityEngine.Object.Instantiate<VehicleRouteFilterPickerItem>(R.Game.UI.VehicleRouteFilterPickerItem, this._itemsContainer);
		}

		// Token: 0x0400114A RID: 4426
		private RectTransform _itemsContainer;
	}
}

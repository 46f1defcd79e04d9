/*
 * Attaches a hover popup to a storages view that lists each storage as an item line. For reuses
 * the target's PopupTarget or adds one, and gives it a factory. The popup is built only when
 * needed, at the mouse position, on a white background with 4-unit padding.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
	public class DepotWindowVehicleListItemStoragesViewTooltip : Popup
	{		
		public static PopupTarget For(DepotWindowVehicleListItemStoragesView target, List<Storage> storages)
		{
			var ptarget = target.gameObject.GetOrAddComponent<PopupTarget>();

			// The lambda captures the list reference, so the popup shows the list's contents at
			// the moment it is built.
			ptarget.PopupFactory = () =>
			{
				var popup = UIManager.Current.CreateFrame<DepotWindowVehicleListItemStoragesViewTooltip>(Input.mousePosition);
				popup.Initialize(storages);
				return popup;
			};

			ptarget.Delay = 0.7f;

			return ptarget;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Background = Color.white;
			Padding = new RectOffset(4, 4, 4, 4);
		}

		private void Initialize(List<Storage> storages)
		{
			foreach (var storage in storages)
			{
				Instantiate(R.Game.UI.DepotWindow.DepotWindowVehicleListItemStoragesViewTooltipItem, this.ContentContainer)
					.Initialize(storage);
			}
		}
	}
}

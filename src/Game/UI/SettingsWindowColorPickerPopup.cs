/*
 * A popup holding a ColorPicker on a half-transparent white background with 18 units of padding on
 * each side; any pointer click it receives closes it.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.AssetEditing;
using QuateRel.Cities;
using QuateRel.Localization;
using QuateRel.UI;
using QuateRel.Utils;
using Random = UnityEngine.Random;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class SettingsWindowColorPickerPopup : Popup, IPointerClickHandler
	{
		public ColorPicker ColorPicker {
			get;
			set;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Interactable = true;
			Background = new PanelColor(Color.white, 0.5f);
			BreakBatch = BatchBreakBehavior.BreakBefore;
			
			Padding = new RectOffset(18, 18, 18, 18);
			ColorPicker = UnityEngine.Object.Instantiate(R.AssetEditing.ColorPicker, ContentContainer);
		}

		protected override void Prepare()
		{
			// The overlay is fully transparent, so the scene behind stays visible.
			Overlay.ShowFor(this, Color.clear, true);
			
			base.Prepare();
		}

		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
			Close();
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	// Token: 0x020004D5 RID: 1237
	public class VehicleEnabledToggle : MonoBehaviour
	{
		// Token: 0x06001A2F RID: 6703 RVA: 0x000B6DC0 File Offset: 0x000B4FC0
		public void Initialize(Vehicle vehicle)
		{
			this._vehicle = vehicle;
			this.Toggle.onValueChanged.AddListener(delegate(bool value)
			{
                // Switching the engine passes HornMode.Global to the vehicle.
                vehicle.SetIsEnabled(value, HornMode.Global);

			});
			this._tooltip = Tooltip.For(this, (string)null, null);
		}
		// Token: 0x06001A30 RID: 6704 RVA: 0x000B6E28 File Offset: 0x000B5028
		protected void Update()
		{
			if (this._vehicle == null)
			{
				return;
			}
			// A wrecked vehicle shows as off even if its enabled flag is set.
			bool flag = this._vehicle.IsEnabled && !this._vehicle.IsWrecked;
			this.Toggle.isOn = flag;
			// The X scale of -1 mirrors the toggle when the engine is off, independent of the
			// wreck state used for isOn.
			this.Toggle.transform.localScale = new Vector3((float)(this._vehicle.IsEnabled ? 1 : -1), 1f, 1f);
			this.Toggle.targetGraphic.color = (flag ? (this._vehicle.IsInDepot ? this.PendingColor : this.EnabledColor) : this.DisabledColor);
			// In the depot the tooltip describes release, and interactable is left unchanged by
			// this method.
			if (this._vehicle.IsInDepot)
			{
				this._tooltip.Text = (this._vehicle.IsEnabled ? S.PendingReleaseFromDepot : VehicleLocalizationHelper.GetReleaseFromDepotString(this._vehicle.Type));
				return;
			}
			this.Toggle.interactable = !this._vehicle.IsWrecked;
			this._tooltip.Text = (this._vehicle.IsWrecked ? S.Wrecked : S.ToggleEngine);
		}
        public VehicleEnabledToggle():base()
		{ }

		// Token: 0x04001122 RID: 4386
		public Color DisabledColor = ColorHelper.FromHexString("ff0000");

		// Token: 0x04001123 RID: 4387
		public Color EnabledColor = ColorHelper.FromHexString("96ff00");

		// Token: 0x04001120 RID: 4384
		public Color PendingColor = ColorHelper.FromHexString("ffc000");

		// Token: 0x04001121 RID: 4385
		public Toggle Toggle;

		// Token: 0x04001125 RID: 4389
		private Vehicle _vehicle;

		// Token: 0x04001124 RID: 4388
		private TooltipTarget _tooltip;
	}
}

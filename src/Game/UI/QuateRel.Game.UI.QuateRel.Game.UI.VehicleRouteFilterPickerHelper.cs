using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	// Token: 0x02000502 RID: 1282
	public class VehicleRouteFilterPicker : Popup
	{
		// Token: 0x06001A88 RID: 6792 RVA: 0x000B8A6C File Offset: 0x000B6C6C
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			this.Interactable = true;
			this.Background = Color.clear;
			// The content is created once per frame and stays under ContentContainer; For only
			// feeds it data through Initialize on each setup.
			this._content = UnityEngine.Object.Instantiate<VehicleRouteFilterPickerContent>(R.Game.UI.VehicleRouteFilterPickerContent, this.ContentContainer);
		}

		// Token: 0x06001A89 RID: 6793 RVA: 0x000B8AA8 File Offset: 0x000B6CA8
		protected override void Prepare()
		{
			// The overlay is shown before base.Prepare, with a clear colour and the popup passed
			// in, so the popup sits above an invisible overlay.
			Overlay.ShowFor(this, Color.clear, true);
			base.Prepare();
		}

		// Token: 0x06001A8A RID: 6794 RVA: 0x000B8AC8 File Offset: 0x000B6CC8
		public static VehicleRouteFilterPickerTarget For(Component target, PickerBehavior behavior, VehicleType vehicleType, Func<VehicleRoute, bool> selectedRoutesPredicate, Action<VehicleRoute> callback, Action resetCallback)
		{
			VehicleRouteFilterPickerTarget orAddComponent = target.gameObject.GetOrAddComponent<VehicleRouteFilterPickerTarget>();
			orAddComponent.Behavior = behavior;
			// The setup delegate captures the caller's arguments, so each call to For replaces
			// what the next opened picker will show.
			orAddComponent.Setup(delegate(VehicleRouteFilterPicker picker)
			{
				picker._content.Initialize(picker, vehicleType, selectedRoutesPredicate, callback, resetCallback);
			});
			return orAddComponent;
		}

		// Token: 0x04001149 RID: 4425
		private VehicleRouteFilterPickerContent _content;
	}
}

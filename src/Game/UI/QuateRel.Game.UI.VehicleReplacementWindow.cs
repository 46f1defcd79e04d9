using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Game.UI.VehicleReplacement;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	// Token: 0x020004E9 RID: 1257
	public class VehicleReplacementWindow : TabbedRichWindow
	{
		// Token: 0x06001A60 RID: 6752 RVA: 0x000B7EC8 File Offset: 0x000B60C8
		public static VehicleReplacementWindow ShowUnique()
		{
			VehicleReplacementWindow vehicleReplacementWindow = UIManager.Current.FindWindow<VehicleReplacementWindow>();
			// An open edit or create-recipe window is brought forward instead of this one, so only
			// one replacement flow is open at a time.
			Window window = (Window)UIManager.Current.FindWindow<EditReplacementVehicleWindow>() ?? (Window)UIManager.Current.FindWindow<CreateVehicleReplacementRecipeWindow>() ?? vehicleReplacementWindow;
			if (window != null)
			{
				window.ShowOrHighlight();
			}
			else
			{
				vehicleReplacementWindow = UIManager.Current.CreateFrame<VehicleReplacementWindow>(Anchoring.Center);
				vehicleReplacementWindow.Initialize();
				vehicleReplacementWindow.Show();
			}
			// Null is returned when another replacement-related window already existed but this
			// one did not.
			return vehicleReplacementWindow;
		}

		// Token: 0x17000527 RID: 1319
		// (get) Token: 0x06001A61 RID: 6753 RVA: 0x0002C65F File Offset: 0x0002A85F
		protected override bool UseCompactTabs
		{
			get
			{
				return true;
			}
		}

		// Token: 0x06001A62 RID: 6754 RVA: 0x000B7F30 File Offset: 0x000B6130
		public void GoToPage(VehicleType vehicleType)
		{
			// Only Car and Train pages exist; any other type has no entry in the map and the
			// lookup throws.
			base.SelectedTab = this._pages.IndexOf(this._vehicleTypeToPage[vehicleType]);
		}

		// Token: 0x06001A63 RID: 6755 RVA: 0x000B7F50 File Offset: 0x000B6150
		public void OnItemsCountChanged(VehicleType vehicleType, int count)
		{
			// A count of zero clears the tab text instead of showing 0.
			this.Tabs.SetTabText(this._pages.IndexOf(this._vehicleTypeToPage[vehicleType]), (count > 0) ? StringHelper.Nicify(count) : null);
		}

		// Token: 0x06001A64 RID: 6756 RVA: 0x000B7F88 File Offset: 0x000B6188
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			this.Width = 800f;
			this.Height = 800f;
			this.Title = S.VehicleReplacement;
		}

		// Token: 0x06001A65 RID: 6757 RVA: 0x000B7FB4 File Offset: 0x000B61B4
		protected internal override void OnClose()
		{
			// The handler added in Initialize is removed here, so a closed window gets no more
			// change events.
			LazyManager<VehicleReplacementManager>.Current.Changed -= new Action<VehicleType>(this.OnChanged);
			base.OnClose();
		}

		// Token: 0x06001A66 RID: 6758 RVA: 0x000B7FD4 File Offset: 0x000B61D4
		private VehicleReplacementWindowPage AddPage(string icon, VehicleType vehicleType, int thumbScale)
		{
			VehicleReplacementWindowPage vehicleReplacementWindowPage = UnityEngine.Object.Instantiate<VehicleReplacementWindowPage>(R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowPageContent);
			base.AddTab(FontIcon.Ketizoloto(icon), null, vehicleReplacementWindowPage.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
			this._pages.Add(vehicleReplacementWindowPage);
			this._vehicleTypeToPage[vehicleType] = vehicleReplacementWindowPage;
			// The page is registered in both lookups before Initialize, so the page may already
			// call back into the window.
			vehicleReplacementWindowPage.Initialize(this, vehicleType, thumbScale);
			return vehicleReplacementWindowPage;
		}

		// Token: 0x06001A67 RID: 6759 RVA: 0x000B8038 File Offset: 0x000B6238
		private void Initialize()
		{
			// Tab order follows AddPage order, and GoToPage relies on the index in _pages matching
			// the tab index.
			this.AddPage(I.Icon1, VehicleType.Car, 25);
			this.AddPage(I.Icon3, VehicleType.Train, 16);
			LazyManager<VehicleReplacementManager>.Current.Changed += this.OnChanged;
		}

		// Token: 0x06001A68 RID: 6760 RVA: 0x000B8080 File Offset: 0x000B6280
		private void MarkPageDirty(VehicleType vehicleType)
		{
			this._vehicleTypeToPage[vehicleType].MarkDirty();
		}

		// Token: 0x06001A69 RID: 6761 RVA: 0x000B8093 File Offset: 0x000B6293
		private void OnChanged(VehicleType vehicleType)
		{
			this.MarkPageDirty(vehicleType);
		}

		// Token: 0x0400114D RID: 4429
		private readonly List<VehicleReplacementWindowPage> _pages = new List<VehicleReplacementWindowPage>();

		// Token: 0x04001152 RID: 4434
		private readonly Dictionary<VehicleType, VehicleReplacementWindowPage> _vehicleTypeToPage = new Dictionary<VehicleType, VehicleReplacementWindowPage>();
	}
}

using System;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	// Token: 0x020004D6 RID: 1238
	public abstract class VehiclePickerTool : ITool
	{
		// Token: 0x14000111 RID: 273
		// (add) Token: 0x06001A32 RID: 6706 RVA: 0x000B6F1C File Offset: 0x000B511C
		// (remove) Token: 0x06001A33 RID: 6707 RVA: 0x000B6F54 File Offset: 0x000B5154
		public event Action Deactivated;

		// Token: 0x14000112 RID: 274
		// (add) Token: 0x06001A34 RID: 6708 RVA: 0x000B6F8C File Offset: 0x000B518C
		// (remove) Token: 0x06001A35 RID: 6709 RVA: 0x000B6FC4 File Offset: 0x000B51C4
		public event Action<Vehicle> VehiclePicked;

		// Token: 0x06001A36 RID: 6710 RVA: 0x000B6FFA File Offset: 0x000B51FA
		public VehiclePickerTool(VehicleType vehicleType)
		{
			this._vehicleType = vehicleType;
		}

		// Token: 0x1700051D RID: 1309
		// (get) Token: 0x06001A37 RID: 6711
		public abstract string PickingTooltipText { get; }

		// Token: 0x06001A38 RID: 6712 RVA: 0x000B7020 File Offset: 0x000B5220
		public void Activate()
		{
			// The hotkey hint is only shown when the subclass allows picking several vehicles.
			if (this.AllowMultipick)
			{
				LazyManager<HotkeyPanel>.Current.Add(S.HoldToPickMany).AddKey(Manager<Settings>.Current.MultipleModeKey);
			}
			LazyManager<WhiteMode>.Current.Request();
			// Every attached vehicle of the picked type is tinted by its route colour, or the
			// subtle company tint without a route, against white mode.
			foreach (Vehicle vehicle in LazyManager<VehicleManager>.Current.GetAll(this._vehicleType))
			{
				if (vehicle.IsAttached)
				{
					Color? tint;
					if (vehicle.Route == null)
					{
						tint = new Color?(GameColors.WhiteModeSubtleCompanyTintColor);
					}
					else
					{
						tint = new Color?(vehicle.Route.Color);
					}
					vehicle.SetTint(tint, false);
				}
			}
			this._tooltip = UIManager.Current.CreateFrame<Tooltip>(Input.mousePosition);
			this._tooltip.Background = PickerToolHelper.NeutralTooltipColor;
			this._tooltip.Text = this.PickingTooltipText;
			this._tooltip.FollowCursor = true;
			this._tooltip.MaxWidth = 300;
			this._tooltip.Show();
		}

		// Token: 0x1700051E RID: 1310
		// (get) Token: 0x06001A39 RID: 6713
		protected abstract bool AllowMultipick { get; }

		// Token: 0x06001A3A RID: 6714 RVA: 0x000B7158 File Offset: 0x000B5358
		public bool Deactivate(bool soft)
		{
			// Deactivate undoes every step of Activate: hotkeys, white mode, tints and tooltip.
			LazyManager<HotkeyPanel>.Current.Clear();
			LazyManager<WhiteMode>.Current.Release();
			foreach (Vehicle vehicle in LazyManager<VehicleManager>.Current.GetAll(this._vehicleType))
			{
				if (vehicle.IsAttached)
				{
					vehicle.SetTint(null, false);
				}
			}
			this._tooltip.Close();
			Action deactivated = this.Deactivated;
			if (deactivated != null)
			{
				deactivated();
			}
			return true;
		}

		// Token: 0x06001A3B RID: 6715 RVA: 0x000B71F0 File Offset: 0x000B53F0
		public bool OnUpdate()
		{
			bool flag = InputHelper.Shift;
			// After a multi-pick with Shift, releasing Shift ends the tool.
			if (this._deactivateOnShiftRelease && !flag)
			{
				return true;
			}
			Vehicle vehicle = VehiclePickerTool.GetVehicle();
			string empty = null;
			bool flag2 = false;
			// CanPick is only called for a non-null vehicle; reason stays null when no vehicle is
			// hovered.
			bool flag3 = vehicle != null && this.CanPick(vehicle, out empty);
			if (vehicle != null)
			{
				if (vehicle.IsAttached)
				{
					Vehicle vehicle2 = vehicle;
					Color? tint;
					if (!flag3)
					{
						tint = new Color?(PickerToolHelper.WhiteModeNegativeTintColor);
					}
					else
					{
						tint = null;
					}
					vehicle2.SetTint(tint, flag3);
				}
				this._tooltip.Background = (flag3 ? PickerToolHelper.PositiveTooltipColor : PickerToolHelper.NegativeTooltipColor);
				this._tooltip.Text = (flag3 ? this.GetReadyToPickTooltipText(vehicle) : empty);
				if (flag3 && vehicle.Route != null)
				{
					Tooltip tooltip = this._tooltip;
					tooltip.Text = tooltip.Text + "\n" + ((vehicle.Route != null) ? vehicle.Route.Name : null);
				}
				Manager<CursorManager>.Current.SetCursor(flag3 ? Cursors.Pointer : Cursors.Blocked);
			}
			else
			{
				this._tooltip.Background = PickerToolHelper.NeutralTooltipColor;
				this._tooltip.Text = this.PickingTooltipText;
			}
			if (InputHelper.MouseDown)
			{
				Sound sound = null;
				if (vehicle != null)
				{
					if (flag3)
					{
						Action<Vehicle> vehiclePicked = this.VehiclePicked;
						if (vehiclePicked != null)
						{
							vehiclePicked(vehicle);
						}
						// Holding Shift in multipick mode keeps the tool open; otherwise a
						// successful pick ends it by returning true.
						if (this.AllowMultipick && flag)
						{
							this._deactivateOnShiftRelease = true;
						}
						else
						{
							flag2 = true;
						}
					}
					else
					{
						sound = new Sound
						{
							Clip = R.Audio.Raw.BuildBlocked
						};
					}
				}
				else
				{
					// Clicking empty space plays the silent click, while clicking an unpickable
					// vehicle plays the blocked sound.
					sound = R.Audio.SilentClick;
				}
				if (sound != null)
				{
					Manager<SoundManager>.Current.PlayOnce(sound, null);
				}
			}
			// The vehicle hovered last frame gets its normal tint back once the cursor leaves it;
			// vehicles of another type go back to no tint.
			if (this._vehicle != null && this._vehicle != vehicle && this._vehicle.IsAttached)
			{
				Vehicle vehicle3 = this._vehicle;
				Color? tint2;
				if (this._vehicle.Type != this._vehicleType)
				{
					tint2 = null;
				}
				else if (this._vehicle.Route == null)
				{
					tint2 = new Color?(GameColors.WhiteModeSubtleCompanyTintColor);
				}
				else
				{
					tint2 = new Color?(this._vehicle.Route.Color);
				}
				vehicle3.SetTint(tint2, false);
			}
			this._vehicle = vehicle;
			return flag2;
		}

		// Token: 0x06001A3C RID: 6716 RVA: 0x000B73CC File Offset: 0x000B55CC
		protected virtual bool CanPick(Vehicle vehicle, out string reason)
		{
			reason = null;
			return this.IsVehicleTypeMatch(vehicle);
		}

		// Token: 0x06001A3D RID: 6717 RVA: 0x000B73E0 File Offset: 0x000B55E0
		private static Vehicle GetVehicle()
		{
			IVehiclePickerToolTarget vehiclePickerToolTarget = InputHelper.GetEventHandler<IVehiclePickerToolTarget>();
			// A UI element under the cursor that points to a vehicle wins over a raycast into the
			// world.
			return ((vehiclePickerToolTarget != null) ? vehiclePickerToolTarget.Vehicle : null) ?? ObjectRaycaster.Get<Vehicle>();
		}

		// Token: 0x06001A3F RID: 6719
		protected abstract string GetReadyToPickTooltipText(Vehicle vehicle);

		// Token: 0x06001A40 RID: 6720 RVA: 0x000B7421 File Offset: 0x000B5621
		private bool IsVehicleTypeMatch(Vehicle vehicle)
		{
			return vehicle.Type == this._vehicleType;
		}

		// Token: 0x0400112A RID: 4394
		private readonly VehicleType _vehicleType;

		// Token: 0x0400112B RID: 4395
		private bool _deactivateOnShiftRelease;

		// Token: 0x0400112C RID: 4396
		private Tooltip _tooltip;

		// Token: 0x0400112D RID: 4397
		private Vehicle _vehicle;
	}
}

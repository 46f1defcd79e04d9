/*
 * Renders one fleet-list row for a vehicle: its name with state and pending-replace icons, unit
 * thumbnails, cargo icons, route, profit, costs and wear. Initialize must run first because it
 * looks up every child by path and wires the events. SetItem then binds a vehicle, which the
 * pooled row may receive again and again. It rebuilds thumbnails and cargo only when the consist
 * hashes change and refreshes the money figures for the window's timespan. OnLateUpdate polls a
 * state snapshot and the name every frame and re-lays out the name area when either changes.
 * Selection goes through the page's Selection, and SetSelected recolours the row to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Game.UI.Tables;
using QuateRel.Game.UI.VehicleWear;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.FleetWindowContent
{
	public class FleetWindowPageRow : ListItemView<Vehicle>, IPointerClickHandler, IVehiclePickerToolTarget, IPointerEnterHandler
	{
		/// <summary>
		/// Icon, colour and tooltip for the state icon; the constructor rejects a null tooltip.
		/// </summary>
		private readonly struct StateAppearance
		{
			public Color Color { get; }

			public FontIcon Icon { get; }

			public DisplayString TooltipText { get; }

			public StateAppearance(FontIcon icon, Color color, DisplayString tooltipText)
			{
				if (tooltipText == null)
				{
					throw new ArgumentNullException(nameof(tooltipText));
				}

				this.Icon = icon;
				this.Color = color;
				this.TooltipText = tooltipText;
			}
		}

		/// <summary>
		/// Snapshot of the vehicle flags that affect the row's icons. Value equality lets
		/// Helper.Set in OnLateUpdate detect a change without comparing field by field.
		/// </summary>
		private readonly struct VehicleState : IEquatable<VehicleState>
		{
			private bool IsEnabled { get; }

			public bool IsGoingToDepot { get; }

			public bool IsInDepot { get; }

			public bool IsLost { get; }

			public bool IsPendingReplace { get; }

			public bool IsPowered { get; }

			public bool IsWrecked { get; }

			public VehicleState(Vehicle vehicle)
			{
				this.IsGoingToDepot = VehicleDepotHelper.IsGoingToDepot(vehicle);
				this.IsInDepot = vehicle.IsInDepot;
				this.IsWrecked = vehicle.IsWrecked;
				this.IsEnabled = vehicle.IsEnabled;
				this.IsPowered = vehicle.IsPowered;
				this.IsLost = vehicle.IsLost;
				// The && short-circuits, so a wrecked vehicle never queries the replacement
				// manager and always counts as not pending.
				this.IsPendingReplace = vehicle.IsWrecked == false && LazyManager<VehicleReplacementManager>.Current.IsPendingReplace(vehicle, out _);
			}

			public static bool operator ==(VehicleState left, VehicleState right)
			{
				return left.Equals(right);
			}

			public static bool operator !=(VehicleState left, VehicleState right)
			{
				return !(left == right);
			}

			public override bool Equals(object obj)
			{
				if (obj is VehicleState other)
				{
					return this.Equals(other);
				}

				return false;
			}

			public bool Equals(VehicleState other)
			{
				return this.IsEnabled == other.IsEnabled &&
					this.IsGoingToDepot == other.IsGoingToDepot &&
					this.IsInDepot == other.IsInDepot &&
					this.IsLost == other.IsLost &&
					this.IsPendingReplace == other.IsPendingReplace &&
					this.IsPowered == other.IsPowered &&
					this.IsWrecked == other.IsWrecked;
			}

			public override int GetHashCode()
			{
				// Hashes the same seven fields that Equals compares, so equal snapshots hash
				// alike.
				return HashCode.Combine(this.IsEnabled, this.IsGoingToDepot, this.IsInDepot, this.IsLost, this.IsPendingReplace, this.IsPowered, this.IsWrecked);
			}
		}

		/// <summary>
		/// Graphics that copy the row background colour and cross-fade with the button state;
		/// Initialize adds only the units fade.
		/// </summary>
		private readonly List<Graphic> _fades = new List<Graphic>();

		private Graphic _background;

		private GridLayoutGroup _cargoGrid;

		private CheckBox _checkBox;

		private Company _company;

		/// <summary>
		/// Starts as NaN rather than 0, so a first counter value of 0 still differs from the stored
		/// value and its text gets written.
		/// </summary>
		private double _costsValue = double.NaN;

		private Text _costsText;

		private double _profitValue = double.NaN;

		private RectMask2D _nameMask;

		private Text _nameText;

		private RectTransform _nameTextWrapper;

		private TooltipTarget _nameTooltip;

		private FleetWindowPage _page;

		private Text _profitText;

		private Text _replaceIcon;

		private VehicleRouteTableCell _routeCell;

		private ButtonEx _rowButton;

		private VehicleState _state;

		private Text _stateIcon;

		private TooltipTarget _stateIconTooltip;

		/// <summary>
		/// Last seen consist hashes, starting at 0; SetUnits and SetCargo run only when Helper.Set
		/// reports a new value.
		/// </summary>
		private int _storagesHash;

		private int _thumbScale;

		private Graphic _unitsFade;

		private int _unitsHash;

		private RectTransform _unitThumbsContainer;

		private Vehicle _vehicle;

		private VehicleWearIndicator _wearIndicator;

		Vehicle IVehiclePickerToolTarget.Vehicle => this._vehicle;

		/// <summary>
		/// Every other member dereferences the fields set here, so this must run before SetItem or
		/// OnLateUpdate.
		/// </summary>
		public void Initialize(FleetWindowPage page)
		{
			this._page = page;
			this._thumbScale = page.ThumbScale;
			this._background = GetComponent<Graphic>();
			this._rowButton = GetComponent<ButtonEx>();
			this._rowButton.StateTransition += this.OnRowButtonStateTransition;
			this._checkBox = this.transform.Find<CheckBox>("CheckBox");
			this._checkBox.Clicked += this.OnCheckBoxClick;
			this._checkBox.Dragged += this.OnCheckBoxDragged;

			this._nameTextWrapper = this.transform.Find<RectTransform>("Name/TextWrapper");
			this._nameText = this.transform.Find<Text>("Name/TextWrapper/Text");
			this._nameMask = this.transform.Find<RectMask2D>("Name/TextWrapper");
			// The tooltip reads the live name text; OnNameOrStateChanged enables it only when the
			// name is truncated.
			this._nameTooltip = Tooltip.For(this._nameText, () => this._nameText.text);
			this._stateIcon = this.transform.Find<Text>("Name/Icons/StateIcon");
			// Starts without text; SetState fills it with the current state's tooltip.
			this._stateIconTooltip = Tooltip.For(this._stateIcon, (string)null);
			this._replaceIcon = this.transform.Find<Text>("Name/Icons/ReplaceIcon");
			Tooltip.For(
				this._replaceIcon, 
				S.FleetWindowPendingReplaceTooltip);
			this._routeCell = this.transform.Find<VehicleRouteTableCell>("RouteContainer");
			this._unitThumbsContainer = this.transform.Find<RectTransform>("Units/Thumbs");
			// Adds the page's offset to the column's preferred width each time this runs.
			this.transform.Find<LayoutElement>("Units").preferredWidth += page.ThumbViewWidthOffset;

			this._cargoGrid = this.transform.Find<GridLayoutGroup>("Cargo/Grid");
			Tooltip.For(this._cargoGrid, () =>
			{
				// One line per cargo item. For example, two storages holding coal at 10/20 and
				// 20/20 give "Coal (30/40)", with the bracket in subtle text colour.
				var lines = this.GetCargoCounts().Select(x => $"{x.Key.DisplayName} {StringHelper.Colorify($"({x.Value.Item1}/{x.Value.Item2})", UIColors.Popup.SubtleText)}");
				return string.Join("\n", lines);
			});

			this._profitText = this.transform.Find<Text>("Profit");
			this._costsText = this.transform.Find<Text>("Costs");
			this._wearIndicator = this.transform.Find<VehicleWearIndicator>("Wear/Indicator");
			this._wearIndicator.Initialize();
			// The whole wear column is hidden when wear is turned off.
			this.transform.Find("Wear").SetActive(VehicleWearHelper.IsWearEnabled());
			this._unitsFade = this.transform.Find<Graphic>("Units/Fade");
			this._fades.Add(this._unitsFade);

			// The company instance is stored so OnDestroy unsubscribes from the same object it
			// subscribed to.
			Company.Current.ColorChanged += this.OnCompanyColorChanged;
			this._company = Company.Current;
		}

		/// <summary>
		/// Assumes SetItem has already bound a vehicle. A state change and a name change together
		/// still trigger only one re-layout.
		/// </summary>
		public override void OnLateUpdate()
		{
			var onNameOrStateChanged = false;

			if (Helper.Set(ref this._state, new VehicleState(this._vehicle)))
			{
				// SetState runs before OnNameOrStateChanged, so icon visibility is settled before
				// the name width is computed.
				this.SetState();
				onNameOrStateChanged = true;
			}

			if (this._nameText.text != this._vehicle.Name)
			{
				this._nameText.text = this._vehicle.Name;
				onNameOrStateChanged = true;
			}

			if (onNameOrStateChanged)
			{
				this.OnNameOrStateChanged();
			}

			this._routeCell.OnUpdate();
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Ignores non-left buttons, and does nothing while the vehicle picker tool is active.
			if (eventData.button != PointerEventData.InputButton.Left || UIManager.Current.Tool is VehiclePickerTool)
			{
				return;
			}

			var window = VehicleWindow.ShowFor(this._vehicle);

			// A click landing on the wear indicator opens the vehicle window on tab index 1.
			if (InputHelper.GetUIGameObjectUnderPointer() == this._wearIndicator.gameObject)
			{
				window.SelectedTab = 1;
			}

			// On a double click the window has already been shown by this same call, and the
			// camera also follows the vehicle.
			if (eventData.clickCount == 2)
			{
				GameCameraViewHelper.TryFollowVehicle(this._vehicle, 70f);
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			this._page.Selection.OnPointerEnter(this._vehicle);
		}

		public override void Release()
		{
			this._wearIndicator.Cleanup();
		}

		/// <summary>
		/// The row may be rebound to another vehicle. Cached hashes and money values mean only the
		/// parts whose values changed get rebuilt.
		/// </summary>
		public override void SetItem(Vehicle item)
		{
			this._vehicle = item;

			if (Helper.Set(ref this._unitsHash, this._vehicle.Consist.Hash.Units))
			{
				this.SetUnits();
			}

			if (Helper.Set(ref this._storagesHash, this._vehicle.Consist.Hash.Storages))
			{
				this.SetCargo();
			}

			// The getter closes over the field rather than the item, so it always reads whichever
			// vehicle is currently bound.
			this._routeCell.Initialize(() => this._vehicle.Route);

			var isProfitChanged = Helper.Set(ref this._profitValue, this._vehicle.MoneyEarnedCounter.GetValue<double>(this._page.Window.Timespan));

			if (isProfitChanged)
			{
				this._profitText.text = UIFormat.Money.Format(this._profitValue);
				// A profit of exactly 0 is drawn faded; any other value uses the money colour.
				this._profitText.color = this._profitValue == 0 ?
					UIColors.Solid.PartiallyTransparentText :
					UIColors.Solid.MoneyText;
			}

			var isCostsChanged = Helper.Set(ref this._costsValue, this._vehicle.RunningCostsCounter.GetValue<double>(this._page.Window.Timespan));

			if (isCostsChanged)
			{
				this._costsText.text = UIFormat.Money.Format(this._costsValue);
			}

			// The cost colour depends on both values, so it is rechecked when either changes. For
			// example, profit 100 and costs 150 turn the costs red.
			if (isCostsChanged || isProfitChanged)
			{
				this._costsText.color = (this._profitValue < this._costsValue) ?
					UIColors.Solid.NegativeText :
					UIColors.Solid.PartiallyTransparentText;
			}

			this._wearIndicator.Set(this._vehicle.GetMaxWearUnit());
			// Selection is re-read on every bind, so a reused row never keeps the previous
			// vehicle's highlight.
			this.SetSelected(this._page.Selection.IsItemSelected(item));
		}

		/// <summary>
		/// When selected, the background is tinted 10% from white toward the company colour and the
		/// fonts turn semibold. The same colour goes to the fades and the route cell so their
		/// overlays blend with the background.
		/// </summary>
		public void SetSelected(bool selected)
		{
			var color = selected ? Color.Lerp(Color.white, Company.Current.Color, 0.1f) : Color.white;
			this._background.color = color;

			var font = selected ? R.Fonts.OpenSans.OpenSansSemiBold : R.Fonts.OpenSans.OpenSansRegular;
			this._checkBox.IsChecked = selected;

			this.InvalidateFont(this._nameText, font);

			this._routeCell.OnRowFontChanged(
				selected ? R.Fonts.OpenSans.OpenSansSemiBold : R.Fonts.OpenSans.OpenSansRegular);

			this.InvalidateFont(this._profitText, font);
			this.InvalidateFont(this._costsText, font);

			foreach (var fade in this._fades)
			{
				fade.color = color;
			}

			this._routeCell.OnRowBackgroundColorChanged(color);
		}

		/// <summary>
		/// Skips units without storage and groups the remaining storages by item. Count and
		/// capacity are summed per item, sorted descending by the item's rank before the dictionary
		/// is built.
		/// </summary>
		private Dictionary<Item, ValueTuple<int, int>> GetCargoCounts()
		{
			var orderedItems = Manager<RecipeManager>.Current.GetOrderedItems();

			return this._vehicle.Units.ToList()
				.Where(x => x.Storage != null)
				.Select(x => x.Storage)
				.GroupBy(x => x.Item)
				.OrderByDescending(x => orderedItems.IndexOf(x.Key))
				.ToDictionary(
					x => x.Key,
					x => (x.Sum(y => y.Count), x.Sum(y => y.Capacity)));
		}

		/// <summary>
		/// Checks run in priority order and the first match wins, so a wrecked, disabled vehicle
		/// shows as wrecked. Returns null when no case applies. It reads the vehicle live rather
		/// than the _state snapshot.
		/// </summary>
		private StateAppearance? GetStateAppearance()
		{
			if (VehicleDepotHelper.IsGoingToDepot(this._vehicle))
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.StateDepot), 
					UIColors.Solid.SecondaryText,
					S.MovingToDepot);
			}
			else if (this._vehicle.IsInDepot)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.StateDepot),
					Company.Current.Color,
					S.InDepot);
			}
			else if (this._vehicle.IsWrecked)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.Error),
					UIColors.Solid.NegativeText,
					S.Wrecked);
			}
			else if (this._vehicle.IsEnabled == false)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.Info),
					UIColors.Solid.SecondaryText,
					S.EngineIsDisabled);
			}
			else if (this._vehicle.IsPowered == false)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.Warning),
					UIColors.Solid.SlightWarningText,
					S.NoPower);
			}
			else if (this._vehicle is Train train && train.IsLostBySignal)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.Warning),
					UIColors.Solid.SlightWarningText,
					S.ImLostBySignal);
			}
			else if (this._vehicle.IsLost)
			{
				return new StateAppearance(
					FontIcon.Ketizoloto(I.Warning),
					UIColors.Solid.SlightWarningText,
					S.ImLost);
			}

			return null;
		}

		private void InvalidateFont(Text text, Font font)
		{
			text.font = font;
		}

		private void OnCheckBoxClick()
		{
			this._page.Selection.OnToggleClick(this._vehicle);
		}

		private void OnCheckBoxDragged()
		{
			this._page.Selection.OnToggleDrag(this._vehicle);
		}

		/// <summary>
		/// Reapplies the current selection so the company-colour tint tracks the new colour.
		/// </summary>
		private void OnCompanyColorChanged()
		{
			this.SetSelected(this._checkBox.IsChecked);
		}

		private void OnDestroy()
		{
			this._company.ColorChanged -= this.OnCompanyColorChanged;
		}

		/// <summary>
		/// The name gets 130 minus the icon space: 14 per icon, plus a 4 gap when both show. With
		/// both icons that is 130 - 32 = 98; with one icon it is 116.
		/// </summary>
		private void OnNameOrStateChanged()
		{
			float GetIconsOffset()
			{
				var offset = 0;

				if (this.GetStateAppearance() != null)
				{
					offset += 14;
				}

				if (this._state.IsPendingReplace)
				{
					if (offset != 0)
					{
						offset += 4;
					}

					offset += 14;
				}

				return offset;
			}

			var offset_ = GetIconsOffset();
			var width = 130f - offset_;

			this._nameTextWrapper.sizeDelta = new Vector2(width, 0);

			// Masking and the full-name tooltip switch on only when the text would overflow that
			// width.
			var displayMask = this._nameText.preferredWidth > width;

			this._nameTooltip.enabled = displayMask;
			this._nameMask.enabled = displayMask;
		}

		/// <summary>
		/// The cross-fade is instant when asked, otherwise it takes 0.1 seconds. The route cell is
		/// told too, so the whole row changes together.
		/// </summary>
		private void OnRowButtonStateTransition(ButtonEx.SelectionStateEx state, bool instant)
		{
			var color = ButtonHelper.GetColorForState(this._rowButton.colors, state);

			foreach (var fade in this._fades)
			{
				fade.CrossFadeColor(color, instant ? 0 : 0.1f, true, false);
			}

			this._routeCell.OnRowButtonColorTransition(color, instant);
		}

		/// <summary>
		/// Shows at most 6 items. Existing children are reused by index, missing ones are
		/// instantiated, and surplus ones are hidden but never destroyed. For example, with 3
		/// children and 5 items, 3 are reused and 2 created; later, 2 items leave 3 hidden.
		/// </summary>
		private void SetCargo()
		{
			var container = this._cargoGrid.transform;

			var items = this._vehicle.Items;
			var count = Mathf.Min(items.Count, 6);

			var childCount = container.childCount;

			for (int i = 0, n = Mathf.Max(childCount, count); i < n; i++)
			{
				if (i < count)
				{
					FleetWindowPageRowCargoItem entry;

					if (i < childCount)
					{
						entry = container.GetChild(i).GetComponent<FleetWindowPageRowCargoItem>();
						entry.SetActive(true);
					}
					else
					{
						// Instantiate appends to the container, so the new child's index equals i
						// on later passes.
						entry = Instantiate(R.Game.UI.FleetWindow.FleetWindowPageRowCargoItem, container);
						entry.Initialize();
					}

					entry.Set(items[i]);
				}
				else
				{
					container.GetChild(i).GetComponent<FleetWindowPageRowCargoItem>().SetActive(false);
				}
			}
		}

		private void SetState()
		{
			var stateAppearance = this.GetStateAppearance();

			if (stateAppearance != null)
			{
				this._stateIcon.SetActive(true);
				var appearance = stateAppearance.Value;
				this._stateIcon.SetFontIcon(appearance.Icon);
				this._stateIcon.color = appearance.Color;
				this._stateIconTooltip.Text = appearance.TooltipText;
				// The mask shares its RectTransform with _nameTextWrapper. OnLateUpdate then calls
				// OnNameOrStateChanged, which sets that transform's sizeDelta.
				this._nameMask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 40);
			}
			else
			{
				this._stateIcon.SetActive(false);
				this._nameMask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 30);
			}

			this._replaceIcon.SetActive(this._state.IsPendingReplace);
		}

		/// <summary>
		/// Builds one icon key per unit from its asset, flip and livery. The pooled list goes back
		/// to the pool when the using scope ends.
		/// </summary>
		private void SetUnits()
		{
			var container = this._unitThumbsContainer;
			var units = this._vehicle.Units;

			using var list = PooledList<IconRenderer.VehicleUnitIconKey>.Take();

			for (int i = 0; i < units.Count; i++)
			{
				var unit = units[i];

				list.Add(new IconRenderer.VehicleUnitIconKey
				{
					AssetId = unit.AssetId,
					Flipped = unit.Flipped,
					Livery = unit.LiveryName
				});
			}

			VehicleIconHelper.ArrangeResult result = VehicleIconHelper.Arrange(list, container, this._thumbScale);
			// The container height follows the arranged thumbnails, and the fade shows only when
			// some were clipped.
			container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, result.Height);
			this._unitsFade.SetActive(result.Clipped);
		}
	}
}

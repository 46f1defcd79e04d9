/*
 * Builds the bottom toolbar in Awake: top-level items open sub-toolbars, run tools or show
 * windows. A separate bulldozer item can be used on top of an open group. ToggleToolbarItem is the
 * single path for every click, hotkey, Escape and Select call. It keeps at most one group open and
 * turns the bulldozer off before another group opens. When the bulldozer starts, it puts the
 * running sub-item aside. The ToolChanged handler brings that sub-item back once the remover tool
 * ends. _subItems holds only the buttons of the sub-toolbar that is showing now, and number
 * hotkeys index into it or into _items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Researches;
using QuateRel.Tools;
using QuateRel.Tools.Remover;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.UI;
using QuateRel.Xmas;
using QuateRel.Xmas.UI;
using UIManager = QuateRel.UI.UIManager;

namespace QuateRel.Game.UI.ModernUI
{
	public class Toolbar : MonoBehaviour
	{
		/// <summary>
		/// Set at the end of Awake once every item exists, and cleared in OnDestroy.
		/// </summary>
		public static Toolbar Current { get; private set; }

		/// <summary>
		/// A bulldoze key held longer than this many unscaled seconds acts as press-and-hold:
		/// releasing it turns the bulldozer off again. A shorter tap leaves it on.
		/// </summary>
		private const float BulldozeHotkeyHoldThreshold = 0.2f;

		/// <summary>
		/// The nine number hotkeys, in order. Position i selects _items[i], or _subItems[i] while a
		/// sub-toolbar is open.
		/// </summary>
		private readonly List<Setting<Hotkey>> _hotkeys = new List<Setting<Hotkey>>();

		private readonly List<ToolbarItem> _items = new List<ToolbarItem>();
		/// <summary>
		/// Only the visible buttons of the sub-toolbar on screen, in display order. HideSubToolbar
		/// empties it and a rebuild refills it.
		/// </summary>
		private readonly List<SubToolbarItem> _subItems = new List<SubToolbarItem>();
		private float _bulldozeHotkeyDownTime;
		private ToolbarItem _bulldozerToolbarItem;
		/// <summary>
		/// Tracks whether the object remover was the current tool, so the ToolChanged handler can
		/// tell the moment it gets replaced.
		/// </summary>
		private bool _isBulldozerToolActive;

		/// <summary>
		/// The "Other" group. Its button stays hidden until AddButton puts something in it.
		/// </summary>
		private ShowSubToolbarAction _otherToolbarAction;
		private ToolbarItem _otherToolbarItem;

		public SubToolbar SubToolbar;
		public CanvasGroup SubToolbarCanvasGroup;
		public Transform SubToolbarItemContainer;
		public Transform SubToolbarWrapper;

		/// <summary>
		/// Adds a button to the "Other" group and makes the group's top-level item visible.
		/// </summary>
		public void AddButton(FontIcon icon, string title, ToolbarAction action)
		{
			_otherToolbarAction.AddItem(new SubToolbarButton(icon, title, action));
			_otherToolbarItem.gameObject.SetActive(value: true);
		}

		/// <summary>
		/// Opens top-level item index unless it is already the active group. Then it can click a
		/// button of its sub-toolbar. Both indexes follow the order in which Awake added the items
		/// and the visible sub-buttons. A bad index makes the list indexer throw.
		/// </summary>
		public void Select(int index, int? subIndex = null)
		{
			var item = _items[index];
			if (FindActiveItem() != item)
			{
				ToggleToolbarItem(_items[index]);
			}

			// Switches off whatever sub-item was running, so the sub-item requested next starts
			// alone.
			DeselectSubItems();
			if (subIndex.HasValue)
			{
				_subItems[subIndex.Value].Button.onClick.Invoke();
			}
		}

		/// <summary>
		/// Roads is item 1 and Rails is item 2. Their depot buttons are both third (sub-index 2),
		/// so any depot that is not a RoadDepot goes to the rails depot button.
		/// </summary>
		internal void SelectDepot(VehicleDepot depot)
		{
			Select((depot is RoadDepot) ? 1 : 2, 2);
		}

		protected void Awake()
		{
			// Hotkey order here sets which key goes with which index in ProcessHotkeys.
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey1);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey2);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey3);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey4);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey5);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey6);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey7);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey8);
			_hotkeys.Add(Manager<Settings>.Current.ToolbarKey9);

			// The order of the Add calls sets the indexes: 0 Industry, 1 Roads, 2 Rails, 3
			// Conveyors, 4 Terraforming, 5 Electricity, 6 Other, 7 Bulldoze. SelectDepot depends
			// on these numbers.
			Add(FontIcon.Ketizoloto(I.ToolbarBuildings), S.ToolbarIndustry, new ShowSubToolbarAction(
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Mine),  (string) S.ToolbarIndustryMining, new WindowToolbarAction(() => MineBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Storage), (string) S.ToolbarIndustryWarehouses, new WindowToolbarAction(() => WarehouseBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Factory), (string) S.ToolbarIndustryFactories, new WindowToolbarAction(() => FactoryBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Laboratory), (string) S.ToolbarIndustryLabs, new WindowToolbarAction(() => LabBuilderWindow.Create())))
				);
			Add(QuateRel.UI.FontIcon.Ketizoloto("\uE930"), S.ToolbarRoads, new ShowSubToolbarAction(
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Road), (string) S.ToolbarRoadsBuild, new WindowToolbarAction(() => RoadBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.StationBus), (string) S.ToolbarRoadsStations, new WindowToolbarAction(()=> RoadStationBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.DepotBus), (string) S.ToolbarRoadsDepots, new WindowToolbarAction(()=> RoadDepotBuilderWindow.Create())))
				);
			// Looked up once here and handed to the electrification button's constructor. The
			// conveyor research below is handled the same way.
			var railsResearch = Manager<AssetLibrary>.Current.Get<Research>("base/rails_2.research");
			Add(QuateRel.UI.FontIcon.Ketizoloto("\uE931"), S.ToolbarRails, new ShowSubToolbarAction(
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Rail),  (string) S.ToolbarRailsBuild, new WindowToolbarAction(() => RailBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.StationTrain), (string) S.ToolbarRailsStations, new WindowToolbarAction(() => RailStationBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.DepotTrain), (string) S.ToolbarRailsDepots, new WindowToolbarAction(() => RailDepotBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.LightTrain), (string) S.ToolbarRailsSignals, new WindowToolbarAction(() => RailSignalBuilderWindow.Create())),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Electrification), (string) S.ToolbarRailsElectrification, new ToolToolbarAction(() => new RailElectrificationTool()), railsResearch))
				);
			var manufacturingResearch = Manager<AssetLibrary>.Current.Get<Research>("base/manufacturing.research");
			Add(QuateRel.UI.FontIcon.Ketizoloto(I.ToolbarConveyor), S.ToolbarConveyors, new ShowSubToolbarAction(
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Conveyor), (string) S.ToolbarIndustryConveyors, new WindowToolbarAction(() => ConveyorBuilderWindow.Create()), manufacturingResearch),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.ConveyorRound), (string) S.ToolbarIndustryFlipConveyors, new ToolToolbarAction(() => new ConveyorFlipperTool()), manufacturingResearch),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.ToolbarConveyorClear), (string) S.ToolbarIndustryClearConveyors, new ToolToolbarAction(() => new ConveyorCleanerTool()), manufacturingResearch),
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.ToolbarConveyorDevice), (string) S.ToolbarConveyorsDevices, new WindowToolbarAction(() => ConveyorDeviceBuilderWindow.Create()), manufacturingResearch))
				);
			var terraformingButtons = new List<SubToolbarButton>();
			{
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Terra1), (string) S.ToolbarTerraformingLower, new ToolToolbarAction(() => new FlattenTool(-1))));
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Terra2), (string) S.ToolbarTerraformingRaise, new ToolToolbarAction(() => new FlattenTool(1))));
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Terra3), (string) S.ToolbarTerraformingLevel, new ToolToolbarAction(() => new FlattenTool(0))));
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Trees), (string) S.ToolbarTerraformingTrees, new ToolToolbarAction(() => new PlantTool())));
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.IcStar), (string) S.ToolbarTerraformingDecorations, new WindowToolbarAction(() => DecorationBuilderWindow.Create())));
				// Checked only once, in Awake. When it is true, the gift button shifts the TNT and
				// water buttons one place to the right.
				if (Manager<XmasManager>.Current.ItsTime) {
					terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Gift), (string) S.XmasHappyHolidays, new WindowToolbarAction(() => Window<XmasToolWindow>.Create(FitWindowStrategy.Tile))));
				}
				// The visibility predicate runs each time the sub-toolbar opens, so a change to
				// the cheats setting shows up at the next open.
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Dynamite2), (string) S.ToolbarTerraformingTnt, new ToolToolbarAction(() => new TNTTool())) {
					VisibilityPredicate = () => (bool) Manager<Settings>.Current.Cheats
				});
				terraformingButtons.Add(new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Glass), (string) S.ToolbarTerraformingWater, new ToolToolbarAction(() => new LiquidTool())) {
					VisibilityPredicate = () => (bool) Manager<Settings>.Current.Cheats
				});
			}
			Add(QuateRel.UI.FontIcon.FaSolid("\uF1BB"), S.ToolbarTerraforming, new ShowSubToolbarAction(terraformingButtons.ToArray()));
			// After Terraforming, which XmasIntroWindow selects as index 4.
			Add(QuateRel.UI.FontIcon.Ketizoloto(I.ToolbarElectricity), S.ToolbarElectricity, new ShowSubToolbarAction(
				new SubToolbarButton(QuateRel.UI.FontIcon.Ketizoloto(I.Electric), (string) S.ToolbarElectricityPoles, new ToolToolbarAction(() => new WiringTool())))
				);
			{
				_otherToolbarAction = new ShowSubToolbarAction();
				// Added as a normal item, so it takes an index and gets hotkey 7, even while
				// hidden.
				_otherToolbarItem = Add(QuateRel.UI.FontIcon.FaSolid("\uF142"), S.ToolbarOther, _otherToolbarAction);
				_otherToolbarItem.gameObject.SetActive(false);
				// The info tool is always added, so AddButton makes the "Other" item visible again
				// straight away.
				AddButton(QuateRel.UI.FontIcon.Ketizoloto(I.ToolbarOtherObjectInformation2), S.ToolbarOtherObjectInformation, new ToolToolbarAction(() => new InfoTool()));
				if (DebugSettings.AssetPaintTool)
				{
					AddButton(QuateRel.UI.FontIcon.Ketizoloto(I.API), "Paint assets", new ToolToolbarAction(() => new AssetEditing.AssetPaintTool()));
				}
			}

			// Added last, so it is the rightmost item and gets the right rounded corner.
			// FindActiveItem leaves it out, so it never counts as the open group.
			_bulldozerToolbarItem = Add(
				QuateRel.UI.FontIcon.Ketizoloto("\uE933"),
				StringHelper.FormatWithHotkeyString(S.ToolbarBulldoze, Manager<Settings>.Current.BulldozeKey),
				new ToolToolbarAction(() => new ObjectRemoverTool()));
			_bulldozerToolbarItem.Panel.SetColorAndBlurAmount(new PanelColor((Color)ColorHelper.FromHexString("c30000"), 0.3f));

			// Restores a sub-item that the bulldozer set aside. If the remover ends with no tool
			// after it and no sub-item active, the marked sub-item is clicked again. In any other
			// case the marks are just cleared.
			UIManager.Current.ToolChanged += tool =>
			{
				if (tool is ObjectRemoverTool)
				{
					_isBulldozerToolActive = true;
				}
				else if (_isBulldozerToolActive)
				{
					_isBulldozerToolActive = false;
					// Must be checked before the restore: if the user picked another sub-item
					// while bulldozing, it must not be undone.
					var subToolbarItemIsActive = _subItems.Any(x => x.Action.IsActive);
					if (!subToolbarItemIsActive && (tool == null))
					{
						var selected = _subItems.FirstOrDefault(x => x.RestoreAfterBulldoze);
						// Null when the bulldozer began with no sub-item running. In that case
						// nothing is restored.
						selected?.Button.onClick.Invoke();
					}
					else
					{
						_subItems.ForEach(x => x.RestoreAfterBulldoze = false);
					}
				}
			};

			// Must run after every Add, because each item's corners depend on its place in the
			// full list.
			InvalidatePanels();

			Current = this;

			// Escape that no other UI consumed closes the open group, but never the bulldozer.
			UIManager.Current.UnprocessedEscapeKeyDown += () =>
			{
				var activeItem = FindActiveItem();
				if (activeItem != null)
				{
					ToggleToolbarItem(activeItem);
				}
			};
		}

		protected void OnDestroy()
		{
			Current = null;
		}

		protected void Update()
		{
			ProcessHotkeys();
		}

		/// <summary>
		/// Creates a top-level button under this object and appends it to _items. Its position in
		/// the list becomes its index for hotkeys and Select.
		/// </summary>
		private ToolbarItem Add(FontIcon icon, string title, ToolbarAction action)
		{
			var item = Instantiate(
				R.Game.UI.ModernUI.ToolbarItem,
				transform
			);
			item.Icon.SetFontIcon(icon);
			// Geometry alignment is switched on only when the icon names a font.
			if (icon.Font != default)
			{
				item.Icon.alignByGeometry = true;
			}

			item.Action = action;
			// Every click goes through ToggleToolbarItem, so group exclusivity and the bulldozer
			// rules apply to the mouse too.
			item.Button.onClick.AddListener(() => ToggleToolbarItem(item));
			Tooltip.For(item, null, null, title, 0.3f).LockAbove(0f);
			_items.Add(item);
			return item;
		}

		/// <summary>
		/// Creates one sub-toolbar button and appends it to _subItems. The button runs its action
		/// only while its unlock predicate passes, and otherwise runs its locked callback.
		/// </summary>
		private void AddSubToolbarItem(SubToolbarButton button)
		{
			var item = Instantiate(
				R.Game.UI.ModernUI.SubToolbarItem,
				SubToolbarItemContainer
			);
			item.Icon.SetFontIcon(button.Icon);
			item.Action = button.Action;
			item.UnlockedPredicate = button.UnlockedPredicate;
			// A click clears every restore mark and switches off any other running sub-item, so at
			// most one sub-item is active. DeselectSubItems relies on this.
			item.OnClick = () =>
			{
				foreach (var sti in _subItems)
				{
					sti.RestoreAfterBulldoze = false;
					if (sti.Action.IsActive && (sti != item))
					{
						sti.Action.Toggle();
					}
				}

				// A null unlock predicate counts as unlocked.
				if (button.UnlockedPredicate?.Invoke() ?? true)
				{
					item.Action.Toggle();
				}
				else
				{
					button.LockedAction?.Invoke();
				}
			};
			// The tooltip text is built each time it is asked for, so the lock state and reason
			// stay current.
			Tooltip.For(item, () => GetSubtoolbarItemTooltipText(button), 0.1f).LockAbove(0f);
			_subItems.Add(item);
			// Gets the created item after it is fully set up and listed.
			button.OnShow?.Invoke(item);
		}

		/// <summary>
		/// Stops at the first active sub-item it finds. This is enough because clicks keep only one
		/// sub-item active.
		/// </summary>
		private void DeselectSubItems()
		{
			foreach (var sti in _subItems)
			{
				if (sti.Action.IsActive)
				{
					sti.Action.Toggle();
					return;
				}
			}
		}

		/// <summary>
		/// Returns the first active top-level item apart from the bulldozer, or null when no group
		/// is open.
		/// </summary>
		private ToolbarItem FindActiveItem()
		{
			return _items.Where(x => x != _bulldozerToolbarItem).FirstOrDefault(x => x.Action.IsActive);
		}

		/// <summary>
		/// Locked buttons show their title with the locked reason in subtle text on a second line.
		/// </summary>
		private string GetSubtoolbarItemTooltipText(SubToolbarButton button)
		{
			if (!button.IsLocked)
			{
				return button.Title;
			}
			var lockedReason = button.LockedReason.Colorify(UIColors.Popup.SubtleText);
			return button.Title + "\n" + lockedReason;
		}

		private void HideSubToolbar()
		{
			// Only the list is cleared here. The old button objects stay in the container until
			// the next rebuild clears it.
			_subItems.Clear();
			// Stops the fading bar from catching clicks while it hides.
			SubToolbarCanvasGroup.blocksRaycasts = false;
			StartCoroutine(Animations.AnimateWindowShowHide(AnimateShowHideDirection.Hide, AnimateShowHideStartBehavior.FromStart, SubToolbarCanvasGroup, SubToolbar.transform));
		}

		/// <summary>
		/// Rounds the outer ends of the row. The first item gets the left corners and the last gets
		/// the right ones, and a single item would get both.
		/// </summary>
		private void InvalidatePanels()
		{
			for (var i = 0; i < _items.Count; i++)
			{
				var panel = _items[i].Panel;
				var corners = PanelCorners.None;
				if (i == 0)
				{
					corners |= PanelCorners.Left;
				}

				if (i == (_items.Count - 1))
				{
					corners |= PanelCorners.Right;
				}

				panel.EnabledCorners = corners;
			}
		}

		private void InvalidateSubToolbarPanels()
		{
			for (var i = 0; i < _subItems.Count; i++)
			{
				var panel = _subItems[i].Panel;
				var corners = PanelCorners.None;
				if (i == 0)
				{
					corners |= PanelCorners.Left;
				}

				if (i == (_subItems.Count - 1))
				{
					corners |= PanelCorners.Right;
				}

				panel.EnabledCorners = corners;
			}
		}

		private void ProcessBulldozeHotkey()
		{
			// The bulldoze key works only in the normal game camera view.
			if (!(CameraController.Current.View is GameCameraView))
			{
				return;
			}

			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.BulldozeKey))
			{
				ToggleToolbarItem(_bulldozerToolbarItem);
				// Uses unscaled time so the hold check still works while the game is paused or
				// sped up.
				_bulldozeHotkeyDownTime = Time.unscaledTime;
			}
			else if (LazyManager<InputManager>.Current.GetKeyUp(Manager<Settings>.Current.BulldozeKey) && (UIManager.Current.Tool is ObjectRemoverTool) && (Time.unscaledTime - _bulldozeHotkeyDownTime > BulldozeHotkeyHoldThreshold))
			{
				// Example: pressed at 10.0 and released at 10.5 gives 0.5 > 0.2, so the bulldozer
				// turns off again. A release at 10.1 leaves it on. This is skipped if the remover
				// tool is no longer current.
				ToggleToolbarItem(_bulldozerToolbarItem);
			}
		}

		private void ProcessHotkeys()
		{
			ProcessBulldozeHotkey();

			// True while a group with a sub-toolbar is open, including the "Other" group.
			var subToolbarIsActive = (FindActiveItem()?.Action is ShowSubToolbarAction);
			// Keys beyond the buttons shown are ignored. Example: with Roads open there are 3
			// sub-buttons, so count = min(3, 9) = 3 and only keys 1–3 react. At top level there
			// are 8 items, so key 8 toggles the bulldozer.
			var count = Mathf.Min(subToolbarIsActive ? _subItems.Count : _items.Count, _hotkeys.Count);
			for (var i = 0; i < count; i++)
			{
				if (LazyManager<InputManager>.Current.GetKeyDown(_hotkeys[i].Value))
				{
					if (subToolbarIsActive)
					{
						// Invoking the button's click runs the same OnClick logic as the mouse.
						_subItems[i].Button.onClick.Invoke();
					}
					else
					{
						ToggleToolbarItem(_items[i]);
					}
				}
			}
		}

		private void RepositionSubToolbar(ToolbarItem sender, ShowSubToolbarAction action)
		{
			// Moves the wrapper horizontally to the clicked item. The vertical position stays
			// where it is.
			SubToolbarWrapper.position = new Vector3(sender.transform.position.x, SubToolbarWrapper.position.y);

			var rt = SubToolbar.GetComponent<RectTransform>();
			var itemWidth = 50;
			var visibleCount = 0;
			for (var i = 0; i < action.ItemCount; i++)
			{
				if (action.GetItem(i).VisibilityPredicate?.Invoke() ?? true)
				{
					visibleCount++;
				}
			}
			var subtoolbarWidth = (visibleCount * itemWidth);
			// Shifts the bar so its buttons grow to the right of the clicked item. Example: 4
			// visible buttons give 200 wide, and 200/2 - 50/2 = 75. The visible count must match
			// the filter used when building the bar.
			var offset = (subtoolbarWidth / 2) - (itemWidth / 2);
			rt.anchoredPosition = new Vector3(offset, rt.anchoredPosition.y);
		}

		/// <summary>
		/// Turns clicks back on for the bar before its show animation starts.
		/// </summary>
		private void ShowSubToolbar()
		{
			SubToolbarCanvasGroup.blocksRaycasts = true;
			StartCoroutine(Animations.AnimateWindowShowHide(AnimateShowHideDirection.Show, AnimateShowHideStartBehavior.FromStart, SubToolbarCanvasGroup, SubToolbar.transform));
		}

		/// <summary>
		/// Called after the item's action was toggled, so IsActive already shows the new state: a
		/// rebuild when the group opened, a hide when it closed.
		/// </summary>
		private void ToggleSubToolbarActionItem(ToolbarItem sender, ShowSubToolbarAction action)
		{
			// Stops the sub-item of the previous group first, so its tool or window does not
			// outlive the group.
			DeselectSubItems();
			if (sender.Action.IsActive)
			{
				// Removes the previous group's buttons before the visible buttons of this group
				// are added.
				SubToolbarItemContainer.Clear();
				for (var i = 0; i < action.ItemCount; i++)
				{
					var item = action.GetItem(i);
					if (item.VisibilityPredicate?.Invoke() ?? true)
					{
						AddSubToolbarItem(item);
					}
				}

				InvalidateSubToolbarPanels();
				RepositionSubToolbar(sender, action);
				ShowSubToolbar();
			}
			else
			{
				HideSubToolbar();
			}
		}

		/// <summary>
		/// Handles every top-level toggle. It closes another open group unless the sender is the
		/// bulldozer. A bulldozer instead pauses that group's running sub-item and marks it for
		/// restore. A group that opens also turns off the bulldozer. Then the sender itself is
		/// toggled.
		/// </summary>
		private void ToggleToolbarItem([NotNull]ToolbarItem sender)
		{
			if (sender == null)
			{
				throw new ArgumentNullException(nameof(sender));
			}

			// The recursion stops after one level. When the other item is closed, it is itself the
			// active item, so this branch is skipped.
			var otherItem = FindActiveItem();
			if ((otherItem != null) && (otherItem != sender))
			{
				if (sender == _bulldozerToolbarItem)
				{
					var selected = _subItems.FirstOrDefault(x => x.Action.IsActive);
					if (selected != null)
					{
						selected.Action.Toggle();
						// The ToolChanged handler uses this mark to reopen the sub-item once the
						// remover ends.
						selected.RestoreAfterBulldoze = true;
					}
				}
				else
				{
					ToggleToolbarItem(otherItem);
				}
			}

			// Turns the bulldozer off only when a normal item is about to open. Closing a group
			// leaves the bulldozer running.
			if ((sender != _bulldozerToolbarItem) && _bulldozerToolbarItem.Action.IsActive  && !sender.Action.IsActive)
			{
				ToggleToolbarItem(_bulldozerToolbarItem);
			}

			sender.Action.Toggle();
			// Only groups with a sub-toolbar need the bar rebuilt or hidden. Plain tool or window
			// items end here.
			if (sender.Action is ShowSubToolbarAction action)
			{
				ToggleSubToolbarActionItem(sender, action);
			}
		}
	}
}

/*
 * Drives the window for one vehicle depot: it buys, copies, edits, sells and releases vehicles and
 * keeps the vehicle list in DepotWindowContent current. Depot and vehicle-manager change events
 * only set a dirty flag, and OnUpdate rebuilds the list once per update while the location lives,
 * closing the window when it dies. Subscriptions made in Initialize are removed in OnClose, which
 * also clears the copy tool if it is still active. Item and thumbnail sizes depend on whether the
 * depot serves trains.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class DepotWindow : RichWindow, IVehicleDepotPickerToolTarget, IEventSystemHandler
    {
        private DepotWindowContent _content;

        private bool _contentDirty;

        private CopyVehicleTool _copyVehicleTool;

        VehicleDepot IVehicleDepotPickerToolTarget.Depot => Location.Depot;

        /// <summary>
        /// Trains use wider items (372 vs 180), a smaller thumb scale (16 vs 25) and 14 extra top
        /// padding, so the thumb container is 32 high for trains and 50 otherwise.
        /// </summary>
        public float ItemTopPadding
        {
            get
            {
                if (Location.VehicleType != VehicleType.Train)
                {
                    return 0f;
                }

                return 14f;
            }
        }

        public int ItemWidth
        {
            get
            {
                if (Location.VehicleType != VehicleType.Train)
                {
                    return 180;
                }

                return 372;
            }
        }

        public VehicleDepotLocation Location { get; private set; }

        public float ThumbContainerHeight => ThumbScale * 2f;

        public float ThumbScale
        {
            get
            {
                if (Location.VehicleType != VehicleType.Train)
                {
                    return 25f;
                }

                return 16f;
            }
        }

        /// <summary>
        /// Reuses an open window for the same location instead of opening a second one, then shows
        /// or highlights it.
        /// </summary>
        public static DepotWindow ShowFor(VehicleDepotLocation location)
        {
            DepotWindow depotWindow = UIManager.Current.FindWindow<DepotWindow>((x) => x.Location == location);
            if (depotWindow == null)
            {
                depotWindow = UIManager.Current.CreateWindow<DepotWindow>(FitWindowStrategy.Tile);
                depotWindow.Initialize(location);
            }

            depotWindow.ShowOrHighlight();
            return depotWindow;
        }

        /// <summary>
        /// The flag is cleared before the rebuild, so a change marked during the rebuild causes
        /// another rebuild on the next update.
        /// </summary>
        public void InvalidateItems()
        {
            _contentDirty = false;
            _content.InvalidateItems();
        }

        public void StartBuyingVehicle()
        {
            BuyVehicleWindow.ShowFor(Location.Depot.CreateVehicle(), Location.Depot);
        }

        /// <summary>
        /// Acts as a toggle: if this window's copy tool is already active it is cleared; otherwise
        /// a new tool is made whose picks copy vehicles and whose deactivation forgets it.
        /// </summary>
        public void StartCopyingVehicle()
        {
            if (_copyVehicleTool != null && UIManager.Current.Tool == _copyVehicleTool)
            {
                UIManager.Current.SetTool();
            }
            else
            {
                _copyVehicleTool = new CopyVehicleTool(Location.Depot);
                _copyVehicleTool.VehiclePicked += CopyVehicle;
                _copyVehicleTool.Deactivated += delegate { _copyVehicleTool = null; };
                UIManager.Current.SetTool(_copyVehicleTool);
            }
        }

        /// <summary>
        /// Only vehicles that are not enabled are sold, summed at their actual price; with none, no
        /// dialog appears. For example, three disabled vehicles worth 100 each prompt to sell 3 for
        /// 300.
        /// </summary>
        public void StartSellingAllVehicles()
        {
            List<Vehicle> vehiclesToSell = new List<Vehicle>();
            ImmutableList<Vehicle> allVehicles = Location.Depot.GetAllVehicles();
            double num = 0;
            for (int i = 0; i < allVehicles.Count; i++)
            {
                Vehicle vehicle = allVehicles[i];
                if (!vehicle.IsEnabled)
                {
                    vehiclesToSell.Add(vehicle);
                    num += vehicle.GetPrice(actual: true);
                }
            }

            if (vehiclesToSell.Count == 0)
            {
                return;
            }

            Dialog.ShowConfirmation(
                string.Format(S.SellNVehiclesFor, $"<b>{vehiclesToSell.Count}</b>",
                    "<b><color=#89b454>" + UIFormat.Money.Format(num) + "</color></b>"), delegate
                {
                    // The coin sound plays once, and only if at least one vehicle was sold.
                    bool flag = false;
                    for (int j = 0; j < vehiclesToSell.Count; j++)
                    {
                        Vehicle vehicle3 = vehiclesToSell[j];
                        if (vehicle3 != null)
                        {
                            Location.Depot.SellVehicle(vehicle3);
                            flag = true;
                        }
                    }

                    if (flag)
                    {
                        Manager<SoundManager>.Current.PlayOnce(new Sound
                        {
                            Clip = R.Audio.Raw.Coins
                        });
                    }
                });
        }

        /// <summary>
        /// If any vehicle is enabled, all are disabled; otherwise all are enabled. Only the first
        /// vehicle uses the train horn and the rest stay silent.
        /// </summary>
        public void ToggleReleaseAllVehicles()
        {
            List<Vehicle> list = Location.Depot.GetAllVehicles().ToList();
            bool enable = !list.Any((x) => x.IsEnabled);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].SetIsEnabled(enable, (i == 0) ? HornMode.Train : HornMode.Silent);
            }
        }

        /// <summary>
        /// Builds a scratch vehicle in the depot with the original's name, buy time and consist
        /// (cargo and stats), and hands both vehicles to the edit window.
        /// </summary>
        internal void StartEditingVehicle(Vehicle vehicle)
        {
            VehicleUnit.CloneOptions options = VehicleUnit.CloneOptions.Cargo | VehicleUnit.CloneOptions.Stats;
            Vehicle vehicle2 = Location.Depot.CreateVehicle();
            vehicle2.Name = vehicle.Name;
            vehicle2.BuyTime = vehicle.BuyTime;
            vehicle2.CopyConsistFrom(vehicle.Consist, options);
            EditVehicleWindow.ShowFor(vehicle, vehicle2, Location.Depot);
        }

        /// <summary>
        /// Creates the content instance that Initialize later configures, so the frame has to be
        /// set up before Initialize runs.
        /// </summary>
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            _content = Object.Instantiate(R.Game.UI.DepotWindow.DepotWindowContent, ContentContainer);
            WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate).transform.SetAsFirstSibling();
            TitleElement.color = Color.white;
            // Editing the title renames the location directly.
            WindowControlsHelper.MakeTextEditable(TitleElement, () => Location.Name, delegate(string s) { Location.Name = s; });
            Tooltip.For(TitleElement, S.ClickToRename);
        }

        protected internal override void OnClose()
        {
            Location.Depot.VehiclesChanged -= MarkContentDirty;
            LazyManager<VehicleManager>.Current.Changed -= VehiclesChanged;
            if (UIManager.Current.Tool == _copyVehicleTool)
            {
                UIManager.Current.SetTool();
            }

            base.OnClose();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // A dead location closes the window; otherwise pending changes are applied at most
            // once per update.
            if (Location.IsDead)
            {
                Close();
            }
            else if (_contentDirty)
            {
                InvalidateItems();
            }
        }

        /// <summary>
        /// Clones the picked vehicle into this depot, raises the bought event and rebuilds the list
        /// at once. It then charges the vehicle's price as a single Vehicles budget entry and plays
        /// the coin sound.
        /// </summary>
        private void CopyVehicle(Vehicle original)
        {
            Vehicle vehicle = Location.Depot.CreateVehicle();
            vehicle.CopyFrom(original);
            Location.Depot.AddVehicle(vehicle, false, false);
            LazyManager<VehicleManager>.Current.RaiseBoughtEvent(vehicle);
            InvalidateItems();
            Company.Current.AddMoney(0f - vehicle.GetPrice(), BudgetItem.Vehicles, singleEvent: true);
            Manager<SoundManager>.Current.PlayOnce(new Sound
            {
                Clip = R.Audio.Raw.Coins
            });
        }

        private void Initialize(VehicleDepotLocation location)
        {
            Location = location;
            Title = Location.Name;
            _content.Initialize(this);
            Location.Depot.VehiclesChanged += MarkContentDirty;
            LazyManager<VehicleManager>.Current.Changed += VehiclesChanged;
        }

        private void Locate()
        {
            GameCameraViewHelper.TryGoTo(Location, 70f);
        }

        private void MarkContentDirty()
        {
            _contentDirty = true;
        }

        /// <summary>
        /// Only edits to vehicles that are currently in this depot mark the list dirty.
        /// </summary>
        private void VehiclesChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
        {
            if (eventType == VehicleManagerChangedEventType.Edited && vehicle.IsInDepot
                                                                   && vehicle.Depot == Location.Depot)
            {
                MarkContentDirty();
            }
        }
    }
}

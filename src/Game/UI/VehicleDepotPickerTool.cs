using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tools;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Base of the tools that act on a set of vehicles at a depot the player picks, in the world
    /// or through a depot window. A depot can be picked when it is of the vehicles' type, can
    /// serve every one of them and the company can pay the summed price; the price is charged
    /// once, then each vehicle is handed to OnPicked and the tool ends.
    /// </summary>
    public abstract class VehicleDepotPickerTool : ITool
    {
        private readonly List<Vehicle> _vehicles;
        private VehicleDepot _target;
        private Tooltip _tooltip;

        protected VehicleDepotPickerTool(IList<Vehicle> vehicles)
        {
            if (vehicles == null || vehicles.Count == 0)
            {
                throw new ArgumentException("At least one vehicle is needed.", nameof(vehicles));
            }
            // Copied, because callers pass pooled lists that go back to the pool right away.
            _vehicles = new List<Vehicle>(vehicles);
        }

        public event Action Deactivated;

        public void Activate()
        {
            _tooltip = UIManager.Current.CreateFrame<Tooltip>(Input.mousePosition);
            _tooltip.Background = PickerToolHelper.NeutralTooltipColor;
            _tooltip.Text = S.PickADepotTooltip;
            _tooltip.FollowCursor = true;
            _tooltip.MaxWidth = 300;
            _tooltip.Show();
            LazyManager<WhiteMode>.Current.Request();
        }

        public bool Deactivate(bool soft)
        {
            SetTarget(null);
            _tooltip.Close();
            LazyManager<WhiteMode>.Current.Release();
            Deactivated?.Invoke();
            return true;
        }

        public bool OnUpdate()
        {
            var depot = GetDepot();
            SetTarget(depot);

            if (depot == null)
            {
                _tooltip.Background = PickerToolHelper.NeutralTooltipColor;
                _tooltip.Text = S.PickADepotTooltip;
                return false;
            }

            var price = GetTotalPrice(depot);
            var canPick = CanPick(depot, price, out var reason);
            _tooltip.Background = canPick ? PickerToolHelper.PositiveTooltipColor : PickerToolHelper.NegativeTooltipColor;
            _tooltip.Text = canPick ? GetTooltipText(depot, price) : reason;
            depot.SetTint(canPick ? null : PickerToolHelper.WhiteModeNegativeTintColor, true);
            Manager<CursorManager>.Current.SetCursor(canPick ? Cursors.Pointer : Cursors.Blocked);

            if (!InputHelper.MouseDown)
            {
                return false;
            }

            var position = depot.transform.position + Vector3.up * 2f;
            if (!ToolHelper.Execute(canPick, price, BudgetItem.Vehicles, position, R.Audio.Click, R.Audio.BuildBlocked))
            {
                return false;
            }

            foreach (var vehicle in _vehicles)
            {
                OnPicked(vehicle, depot);
            }
            return true;
        }

        protected abstract double GetPrice(Vehicle vehicle, VehicleDepot depot);

        protected abstract string GetTooltipText(VehicleDepot depot, double price);

        protected abstract void OnPicked(Vehicle vehicle, VehicleDepot depot);

        /// <summary>
        /// A depot window under the cursor wins over the world behind it.
        /// </summary>
        private static VehicleDepot GetDepot()
        {
            var target = InputHelper.GetEventHandler<IVehicleDepotPickerToolTarget>();
            if (target != null)
            {
                return target.Depot;
            }
            return InputHelper.OverUI ? null : ObjectRaycaster.Get<VehicleDepot>();
        }

        private bool CanPick(VehicleDepot depot, double price, out string reason)
        {
            foreach (var vehicle in _vehicles)
            {
                if (depot.VehicleType != vehicle.Type || !depot.CanServeVehicle(vehicle.Consist))
                {
                    reason = S.DepotCantServeVehicleType;
                    return false;
                }
            }

            if (!Company.Current.HasEnoughMoney(price))
            {
                reason = string.Join(" - ", GetTooltipText(depot, price), S.NotEnoughMoney);
                return false;
            }

            reason = null;
            return true;
        }

        private double GetTotalPrice(VehicleDepot depot)
        {
            var price = 0.0;
            foreach (var vehicle in _vehicles)
            {
                price += GetPrice(vehicle, depot);
            }
            return price;
        }

        /// <summary>
        /// Gives the depot left behind its normal look back.
        /// </summary>
        private void SetTarget(VehicleDepot depot)
        {
            if (_target == depot)
            {
                return;
            }
            if (_target != null)
            {
                _target.SetTint(null);
            }
            _target = depot;
        }
    }
}

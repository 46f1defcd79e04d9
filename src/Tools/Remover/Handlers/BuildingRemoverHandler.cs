/*
 * Handles building removal for the remover tool. It decides whether a set of buildings may go,
 * prices each one through RemoveHelper, and supplies the demolish sound, hint position and tint.
 * It asks for confirmation for the building kinds it lists. Removal calls Remove(true) on each
 * building in turn.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.Tracks;

namespace QuateRel.Tools.Remover.Handlers {
    public class BuildingRemoverHandler<T> : RemoverHandler<T> where T : Building {
        public override bool Match(Component target) => target is Building;

        /// <summary>
        /// Targets are checked one by one, and the first failing building sets the reason. The
        /// checks run in this order: an unowned building in a locked region, then a city that
        /// refuses the removal, then any child track whose CanBeRemovedSafe is false. The base
        /// check runs only after every target passes.
        /// </summary>
        protected override bool CanRemoveInternal(List<T> targets, out string reason) {
            foreach (var target in targets) {
                if (target.Company == null && !RegionManager.Current.IsUnlocked((Xz)target.Position)) {
                    reason = S.RegionDisallowsThis;
                    return false;
                }

                if (target.City != null && !target.City.IsRemovable(target)) {
                    reason = S.SettlementDisallowsThis;
                    return false;
                }

                for (var j = 0; j < target.ChildrenCount; j++) {
                    if (target.GetChild(j) is Track track && !track.CanBeRemovedSafe) {
                        reason = S.OccupiedByVehicle;
                        return false;
                    }
                }
            }

            return base.CanRemoveInternal(targets, out reason);
        }

        protected override Vector3 GetCostTooltipWorldPositionInternal(T target) => target.HintPosition;

        protected override void GetRemovePriceInternal(PriceCounter priceCounter, T target) =>
            priceCounter.Add(target, RemoveHelper.GetRemovePrice(target.Company, target.BuildTime, target.Price));

        protected override Audio.Sound GetRemoveSoundInternal(T target) => target.DemolishSound;

        protected override void RemoveInternal(List<T> targets) {
            foreach (var target in targets) {
                target.Remove(true);
            }
        }

        protected override bool RequiresConfirmationInternal(T target, out string confirmationMessage) {
            // A Decoration asks for confirmation only when it belongs to a city. Types not listed
            // fall back to the base, which asks nothing.
            if (target is VehicleDepot or VehicleStation or House or Decoration {City: not null} or Device or Mine or Lab or Warehouse or Store) {
                confirmationMessage = $"<b>{target.SharedData.DisplayName}</b>\n\n{S.RemoveBuildingConfirmation}";
                return true;
            }
            
            return base.RequiresConfirmationInternal(target, out confirmationMessage);
        }

        protected override void SetTintInternal(T target, Color? color) => target.SetTint(color);
    }
}

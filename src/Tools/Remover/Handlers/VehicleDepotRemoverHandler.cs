/*
 * Stops vehicle depots from being removed while any selected depot still holds vehicles, giving
 * the not-empty reason for the first one found. Otherwise it defers to the base building check.
 * Match accepts only VehicleDepot components.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;

namespace QuateRel.Tools.Remover.Handlers
{
    public class VehicleDepotRemoverHandler : BuildingRemoverHandler<VehicleDepot>
    {
        public override bool Match(Component target)
        {
            return target is VehicleDepot;
        }

        protected override bool CanRemoveInternal(List<VehicleDepot> targets, out string reason)
        {
            for (var i = 0; i < targets.Count; i++)
            {
                if (targets[i].GetAllVehicles().Count > 0)
                {
                    reason = S.BuildingIsNotEmpty;
                    return false;
                }
            }

            return base.CanRemoveInternal(targets, out reason);
        }
    }
}

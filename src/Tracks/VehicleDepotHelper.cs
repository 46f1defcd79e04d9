/*
 * Adds depot commands to a context menu and finds the closest reachable depot of a vehicle's type.
 * Each menu action collects vehicles from the parent, then either sends each one to its nearest
 * depot through a DriveToDepotOverrideTask or hands them all to an interactive tool that the
 * parent holds until the tool deactivates. The depot search filters by vehicle type, network
 * connectivity and whether the depot can serve the consist, then tries paths in order of
 * straight-line distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Tracks
{
    public static class VehicleDepotHelper
    {
        /// <summary>
        /// Each action does nothing when the parent supplies no vehicles; ShowOnAnyButton is set on
        /// the returned target.
        /// </summary>
        public static ContextMenuTarget AddContextMenu(IVehicleDepotContextMenuParent parent, Component target)
        {
            ContextMenuTarget result = ContextMenu.For(target, menu =>
            {
                menu.AddItem(S.SendToNearestDepot, () =>
                {
                    using (var vehicles = PooledList<Vehicle>.Take())
                    {
                        parent.GetVehicles(vehicles);
                        if (vehicles.Count == 0)
                        {
                            return;
                        }

                        // Every vehicle is tried even after a failure, and a single error message
                        // covers all failures.
                        bool isSuccessful = true;
                        foreach (Vehicle vehicle in vehicles)
                        {
                            if (!TrySendToNearestDepot(vehicle))
                            {
                                isSuccessful = false;
                            }
                        }

                        if (!isSuccessful)
                        {
                            Dialog.ShowNegativeMessage(S.DepotIsUnreachableErrorMessage);
                        }
                    }
                });
                menu.AddItem(S.SendToSelectedDepot, () =>
                {
                    using (var vehicles = PooledList<Vehicle>.Take())
                    {
                        parent.GetVehicles(vehicles);
                        if (vehicles.Count == 0)
                        {
                            return;
                        }

                        var sendToDepotTool = new SendToDepotTool(vehicles);
                        // The parent holds the active tool, and this handler drops that reference
                        // once the tool deactivates.
                        sendToDepotTool.Deactivated += () => parent.Tool = null;
                        parent.Tool = sendToDepotTool;
                        UIManager.Current.SetTool(sendToDepotTool);
                    }
                });
                menu.AddItem(S.TowToSelectedDepot, () =>
                {
                    using (var vehicles = PooledList<Vehicle>.Take())
                    {
                        parent.GetVehicles(vehicles);
                        if (vehicles.Count == 0)
                        {
                            return;
                        }

                        var towToDepotTool = new TowToDepotTool(vehicles);
                        towToDepotTool.Deactivated += () => parent.Tool = null;
                        parent.Tool = towToDepotTool;
                        UIManager.Current.SetTool(towToDepotTool);
                    }
                });
            });
            result.ShowOnAnyButton = true;
            return result;
        }

        /// <summary>
        /// Returns null when no candidate is found or none has a path. tryFindPathCallCount counts
        /// the path attempts made. Example: candidates at 50 and 120 units; if the path to the
        /// first fails, the count is 2 and the second depot is returned.
        /// </summary>
        public static VehicleDepot GetNearestDepot(Vehicle vehicle, out int tryFindPathCallCount,
            Func<VehicleDepot, bool> filter = null)
        {
            using (var depots = PooledList<(VehicleDepot depot, float distance)>.Take())
            {
                // A vehicle without a head position is measured from the origin, the default
                // Vector3.
                Vector3 vehiclePosition = vehicle.HeadPosition.GetValueOrDefault();
                tryFindPathCallCount = 0;
                ImmutableList<VehicleDestinationLocation> locations =
                    VehicleDestinationLocationManager.Current.GetAll();
                for (var locationIndex = 0; locationIndex < locations.Count; locationIndex++)
                {
                    if (!(locations[locationIndex] is VehicleDepotLocation location &&
                          location.VehicleType == vehicle.Type))
                    {
                        continue;
                    }

                    VehicleDepot depot = location.Depot;
                    // Connectivity is checked from the vehicle's front bound connection or its
                    // inner connection to the depot's despawn connection.
                    if (AreSeparatedConnectionConnected(vehicle.FrontBound.Connection, depot.DespawnConnection) ||
                        AreSeparatedConnectionConnected(vehicle.FrontBound.Connection.InnerConnection,
                            depot.DespawnConnection))
                    {
                        if (!depot.CanServeVehicle(vehicle.Consist))
                        {
                            continue;
                        }

                        if (filter == null || filter(depot))
                        {
                            depots.Add((depot, Vector3.Distance(vehiclePosition, depot.transform.position)));
                        }
                    }
                }

                if (depots.Count > 0)
                {
                    // Distance is straight-line, so paths are tried in ascending distance and the
                    // first success wins, even if another depot would be shorter by road or rail.
                    depots.Sort((x, y) => x.distance.CompareTo(y.distance));
                    foreach ((VehicleDepot depot, _) in depots)
                    {
                        tryFindPathCallCount++;
                        if (vehicle.TryFindPath(new VehicleDepotDestination(depot.Location)))
                        {
                            return depot;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Charges 2.5% of GetPrice(false), rounded with RoundMoney; a price of 40000 gives 1000.
        /// </summary>
        public static double GetTowPrice(Vehicle vehicle, VehicleDepot depot)
        {
            return Helper.RoundMoney(vehicle.GetPrice(false) * 0.025);
        }

        public static bool IsGoingToDepot(Vehicle vehicle)
        {
            return vehicle.Schedule.OverrideTask is DriveToDepotOverrideTask;
        }

        /// <summary>
        /// Uses the unfiltered search and pushes an override task initialised with the found depot;
        /// when it returns false the schedule is left unchanged.
        /// </summary>
        public static bool TrySendToNearestDepot(Vehicle vehicle)
        {
            VehicleDepot depot = GetNearestDepot(vehicle, out _);
            if (depot != null)
            {
                var overrideTask = new DriveToDepotOverrideTask(vehicle);
                overrideTask.Initialize(depot);
                vehicle.Schedule.PushOverrideTask(overrideTask);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the road or rail path node manager by the type of the first connection; any
        /// other connection type counts as not connected.
        /// </summary>
        internal static bool AreSeparatedConnectionConnected(TrackConnection connection1, TrackConnection connection2)
        {
            return connection1 switch
            {
                RoadConnection _ => RoadPathNodeManager.Current.IsConnected(connection1, connection2),
                RailConnection _ => RailPathNodeManager.Current.IsConnected(connection1, connection2),
                _ => false
            };
        }
    }
}

/*
 * Holds a settable tool and fills a caller-supplied list with vehicles.
 */
using System.Collections.Generic;
using QuateRel.Localization;
using QuateRel.UI;

namespace QuateRel.Tracks;

public interface IVehicleDepotContextMenuParent
{
    ITool Tool { get; set; }

    void GetVehicles(List<Vehicle> vehicles);
}

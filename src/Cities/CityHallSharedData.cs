/*
 * Shared city-hall data mapping each city status to the livery that GetLivery chooses from.
 */
using System.Collections.Generic;

using QuateRel.Buildings;

namespace QuateRel.Cities;

public class CityHallSharedData : BuildingSharedData
{
    public Dictionary<CityStatus, BuildingLivery> CityStatusToLivery { get; set; } = new();
}

/*
 * A city-hall building whose livery follows its city's status, checked once per world-time unit
 * after construction. InvalidateLivery reapplies a livery only when the status differs from the
 * last one seen, choosing the mapped entry with the highest status not above the current one.
 */
using System.Collections.Generic;

using UnityEngine;

using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Cities;

public class CityHall : Building, IPrimaryIndicatorProvider
{
    private CityStatus? _status;

    WorldIndicator IPrimaryIndicatorProvider.PrimaryIndicator => City?.Indicator;

    public new CityHallSharedData SharedData
    {
        get => (CityHallSharedData)base.SharedData;
        set => base.SharedData = value;
    }

    protected internal override void Read(StateBinaryReader reader)
    {
        base.Read(reader);
        // Reads and discards a nullable int that Write always emits as null, keeping the save
        // layout matched.
        reader.ReadNullableInt();
    }

    protected internal override void Write(StateBinaryWriter writer)
    {
        base.Write(writer);
        writer.WriteNullableInt(null);
    }

    protected void Update()
    {
        if (!IsBuilt)
        {
            return;
        }

        if (LazyManager<TimeManager>.Current.OncePerWorldTime(1.0))
        {
            InvalidateLivery();
        }
    }

    private BuildingLivery GetLivery(CityStatus cityStatus)
    {
        KeyValuePair<CityStatus, BuildingLivery>? keyValuePair = null;
        foreach (var item in SharedData.CityStatusToLivery)
        {
            // Keeps the largest key not above cityStatus, so a status without its own entry
            // inherits the nearest lower one; returns null if every key is higher.
            if (item.Key <= cityStatus && (!keyValuePair.HasValue || item.Key > keyValuePair.Value.Key))
            {
                keyValuePair = item;
            }
        }

        return keyValuePair?.Value;
    }

    private void InvalidateLivery()
    {
        if (City == null)
        {
            return;
        }

        CityStatus? status = _status;
        CityStatus status2 = City.Status;
        // The status is stored even when no livery matches, so an unmapped status is not looked up
        // again.
        if (!(status.GetValueOrDefault() == status2 && status.HasValue))
        {
            _status = City.Status;
            BuildingLivery livery = GetLivery(City.Status);
            if (livery != null)
            {
                LiveryName = livery.Name;
            }
        }
    }
}

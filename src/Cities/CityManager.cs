/*
 * Keeps the registry of cities, indexed both in order and by id, hands out ids, forwards update
 * and gizmo calls to each city, and saves and loads them. Write stores the last id, the count and
 * each city in order. Read restores the id counter and constructs that many cities from the
 * stream, but does not add them to its lists itself.
 */
using System;
using System.Collections.Generic;

using QuateRel;
using QuateRel.Serialization;

namespace QuateRel.Cities;

public class CityManager : Manager<CityManager>, IStateSerializable
{
    private readonly List<City> _cities = new();

    private readonly Dictionary<int, City> _citiesDictionary = new();

    private int _lastId;

    public ImmutableList<City> Cities => new(_cities);

    public City FindById(int id)
    {
        // The dictionary indexer throws KeyNotFoundException for an unknown id.
        return _citiesDictionary[id];
    }

    public int GenerateId()
    {
        // Pre-increment, so ids start at 1, in line with Register rejecting ids at or below 0.
        return ++_lastId;
    }

    public void Read(StateBinaryReader reader)
    {
        _lastId = reader.ReadInt();
        var num = reader.ReadInt();
        for (var i = 0; i < num; i++)
        {
            new City(reader);
        }
    }

    public void Register(City city)
    {
        if (city == null)
        {
            throw new ArgumentException("Can't register city", "city");
        }

        if (city.Id <= 0)
        {
            throw new ArgumentException("Can't register city", "Id");
        }

        // Dictionary.Add throws on a duplicate id before the list is touched, so both collections
        // stay in step.
        _citiesDictionary.Add(city.Id, city);
        _cities.Add(city);
    }

    public void Unregister(City city)
    {
        if (city == null)
        {
            throw new ArgumentException("Can't unregister city", "city");
        }

        if (city.Id <= 0)
        {
            throw new ArgumentException("Can't unregister city", "Id");
        }

        // A different city under the same id is rejected; if the id is absent, the dictionary
        // removal does nothing and the city is still removed from the list by reference.
        if (_citiesDictionary.TryGetValue(city.Id, out var value) && value != city)
        {
            throw new ArgumentException("Can't unregister city", "Id");
        }

        _citiesDictionary.Remove(city.Id);
        _cities.Remove(city);
    }

    public void Write(StateBinaryWriter writer)
    {
        writer.WriteInt(_lastId);
        writer.WriteInt(_cities.Count);
        foreach (var city in _cities)
        {
            city.Write(writer);
        }
    }

    protected override void OnDrawGizmos()
    {
        foreach (var city in _cities)
        {
            city.OnDrawGizmos();
        }
    }

    protected override void OnUpdate()
    {
        foreach (var city in _cities)
        {
            city.OnUpdate();
        }
    }
}

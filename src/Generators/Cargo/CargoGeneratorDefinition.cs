/*
 * Maps a building's exact runtime type to functions, each giving an item and an amount per month
 * for that building. Initialization registers passenger and mail generation for road and rail
 * stations. Get runs every function registered for the building's type and appends the positive
 * results to a list the caller supplies.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel.Generators.Cargo
{
    public class CargoGeneratorDefinition : LazyManager<CargoGeneratorDefinition>
    {
        private readonly Dictionary<Type, List<Handler>> _buildingDefinitions = new();

        /// <summary>
        /// Lookup uses the building's exact runtime type, so a subclass of a registered type does
        /// not match unless it is registered itself.
        /// </summary>
        public bool Exist<TBuilding>([NotNull] TBuilding building)
            where TBuilding : Building
        {
            return _buildingDefinitions.ContainsKey(building.GetType());
        }
        
        /// <summary>
        /// The result list is not cleared: entries are appended, zero or negative amounts are
        /// skipped, and an unregistered type leaves the list as it was.
        /// </summary>
        public void Get<TBuilding>([NotNull] TBuilding building, [NotNull] List<(Item, int)> result)
            where TBuilding : Building
        {
            if (!_buildingDefinitions.TryGetValue(building.GetType(), out List<Handler> cargoGeneratorDefinitions))
            {
                return;
            }
            
            for (int i = 0; i < cargoGeneratorDefinitions.Count; i++)
            {
                (Item, int) record = cargoGeneratorDefinitions[i].ItemsPerMonth(building);
                if (record.Item2 > 0)
                {
                    result.Add(record);
                }
            }
        }

        /// <summary>
        /// Wraps the typed function in one that takes any Building and casts it, and creates the
        /// type's list on its first registration.
        /// </summary>
        public void Register<TBuilding>([NotNull] Func<TBuilding, (Item, int)> func) where TBuilding : Building
        {
            Handler handler = new(typeof(TBuilding), x => func.Invoke((TBuilding)x));
            if (!_buildingDefinitions.ContainsKey(handler.Type))
            {
                _buildingDefinitions[handler.Type] = new List<Handler>();
            }
            
            _buildingDefinitions[handler.Type].Add(handler);
        }

        protected override void OnInitialize()
        {
            Item passenger = Manager<AssetLibrary>.Current.Get<Item>("base/passenger.item");
            Item mail = Manager<AssetLibrary>.Current.Get<Item>("base/mail.item");

            // Passengers per month are spawn rate times population over 4, truncated: a rate of
            // 0.5 with a population of 100 gives 50 / 4 = 12.5, which becomes 12.
            Register<RoadStation>(x => (passenger, (int)((x.ClosestCity.PassengerSpawnRate * x.Population) / 4.0f)));
            Register<RailStation>(x => (passenger, (int)((x.ClosestCity.PassengerSpawnRate * x.Population) / 4.0f)));

            // Mail uses the same product over 32, so the same example gives 50 / 32 = 1.5625, or
            // 1; any product under 32 yields 0, which Get drops.
            Register<RoadStation>(x => (mail, (int)((x.ClosestCity.PassengerSpawnRate * x.Population) / 32.0f)));
            Register<RailStation>(x => (mail, (int)((x.ClosestCity.PassengerSpawnRate * x.Population) / 32.0f)));
        }

        /// <summary>
        /// Pairs the registered building type with its wrapped function.
        /// </summary>
        private class Handler
        {
            public Handler(Type type, Func<Building, (Item, int)> itemsPerMonth)
            {
                Type = type;
                ItemsPerMonth = itemsPerMonth;
            }

            public Func<Building, (Item, int)> ItemsPerMonth { get; }
            
            public Type Type { get; }
        }
    }
}

/*
 * Holds one fixed appearance variant of a building (a mesh keyed by name, biome, time of day and
 * index), built only through Create, which also adds it to its collection.
 */
using System;
using UnityEngine;

namespace QuateRel.Buildings
{
    public class BuildingLivery : ScriptableObject
    {
        public string Biome { get; private set; }

        public DisplayString DisplayName { get; private set; }

        public int Id { get; private set; }

        public BuildingLiveryCollection Liveries { get; private set; }

        public Mesh Mesh { get; private set; }

        public string Name { get; private set; }

        public TimeOfDay TimeOfDay { get; private set; }

        public static BuildingLivery Create(BuildingLiveryCollection liveries, string name, DisplayString displayName, string biome, TimeOfDay timeOfDay, int index, Mesh mesh)
        {
            if (displayName == null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }

            // The object name joins name, biome, time of day and index in lowercase, for example
            // "shop_default_day_0". The Id is hashed from that name, so a saved id resolves back
            // through TryGetById while those parts are unchanged.
            var livery = CreateInstance<BuildingLivery>();
            livery.name = $"{name}_{biome}_{timeOfDay}_{index}".ToLower();
            livery.Liveries = liveries;
            livery.Id = livery.name.GetStableHashCode();
            livery.Name = name;
            livery.DisplayName = displayName;
            livery.Biome = biome;
            livery.TimeOfDay = timeOfDay;
            livery.Mesh = mesh;

            liveries.Add(livery);

            return livery;
        }
    }
}

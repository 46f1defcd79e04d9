/*
 * Supplies city names, person names and station suffixes from the names asset chosen in the world
 * settings, with asset patches applied. OnWorldSettingsInitialized must run before any getter,
 * because it fills every array. City names are shuffled with the world seed and handed out in
 * order, and supporters are ordered by a seeded weighted draw. Only the two running indexes are
 * saved, so with the same seed and data a loaded game continues both sequences where it left off.
 */
using System;
using System.Globalization;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Patching;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Serialization;

namespace QuateRel
{
    public class NamesProvider : LazyManager<NamesProvider>, IStateSerializable
    {
        private string[] _cityNames;

        private string[] _firstNames;

        private int _lastCityNameIndex;

        private string[] _lastNames;

        private int _lastSupporterIndex;

        private string[] _stationDirectionSuffixes;

        private string[] _stationSuffixes;

        private Supporter[] _supporters;

        public string GetCityName()
        {
            // The index keeps growing and the modulo cycles it; for example, with 5 names an index
            // of 7 returns entry 2.
            return _cityNames[_lastCityNameIndex++ % _cityNames.Length];
        }

        public Person GetPerson()
        {
            // One person in four is taken from the supporter list, in its seeded order.
            if (UnityEngine.Random.value < 0.25f)
            {
                var supporter = _supporters[_lastSupporterIndex++ % _supporters.Length];

                return new Person
                {
                    Name = supporter.DisplayName,
                    Type = (PersonType)(byte)(supporter.Tier + 1)
                };
            }

            return new Person
            {
                Name = _firstNames.Random() + " " + _lastNames.Random(),
                Type = PersonType.Procedural
            };
        }

        /// <summary>
        /// Maps the eight unit directions to entries 0 to 7, starting at +Z and stepping toward +X.
        /// Any other vector, including zero, returns null. The array needs at least eight entries.
        /// </summary>
        public string GetStationDirectionSuffix(Xz forward)
        {
            if (forward == new Xz(0, 1))
            {
                return _stationDirectionSuffixes[0];
            }

            if (forward == new Xz(1, 1))
            {
                return _stationDirectionSuffixes[1];
            }

            if (forward == new Xz(1, 0))
            {
                return _stationDirectionSuffixes[2];
            }

            if (forward == new Xz(1, -1))
            {
                return _stationDirectionSuffixes[3];
            }

            if (forward == new Xz(0, -1))
            {
                return _stationDirectionSuffixes[4];
            }

            if (forward == new Xz(-1, -1))
            {
                return _stationDirectionSuffixes[5];
            }

            if (forward == new Xz(-1, 0))
            {
                return _stationDirectionSuffixes[6];
            }

            if (forward == new Xz(-1, 1))
            {
                return _stationDirectionSuffixes[7];
            }

            return null;
        }

        public string[] GetStationSuffixes()
        {
            // Returns the stored array itself, so changes made by the caller affect every later
            // call.
            return _stationSuffixes;
        }

        public void OnWorldSettingsInitialized()
        {
            var names = QuateRel.Manager<AssetLibrary>.Current.Get<Names>(WorldSettings.Current.NamesAssetUri);
            var patch = QuateRel.Manager<AssetPatchingManager>.Current.GetPatch(names.AssetId);
            var data = AssetHandler.LoadDataAtPath<NamesAssetSurrogate>(names.FilePath, patch, false);

            _stationSuffixes = data.StationSuffixes;
            _stationDirectionSuffixes = data.StationDirectionSuffixes;

            _cityNames = data.CityNames;
            // Shuffling with the world seed gives the same order for the same seed, and together
            // with the saved index this reproduces the same city names after a load.
            _cityNames.Shuffle(WorldSettings.Current.Seed);

            _firstNames = data.FirstNames;
            _lastNames = data.LastNames;

            var random = new QuickRandom(WorldSettings.Current.Seed, 10);
            // Each line of the supporter text is split on tabs into name, probability (parsed with
            // invariant culture) and tier. Each supporter then gets a seeded draw between 0 and
            // its probability, and the list is sorted by that draw, highest first. For example, a
            // supporter with probability 0.1 can only come before one with 1.0 if the latter draws
            // below 0.1.
            _supporters = R.Supporters.text.Split('\n')
                .Select(x =>
                {
                    var segments = x.Split('\t');
                    return new Supporter
                    {
                        DisplayName = segments[0],
                        Probability = float.Parse(segments[1], CultureInfo.InvariantCulture),
                        Tier = int.Parse(segments[2])
                    };
                })
                .OrderByDescending(x => random.RangeFloat(0f, x.Probability))
                .ToArray();
        }

        /// <summary>
        /// Read must consume the values in the same order Write emits them.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            _lastCityNameIndex = reader.ReadInt();
            _lastSupporterIndex = reader.ReadInt();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_lastCityNameIndex);
            writer.WriteInt(_lastSupporterIndex);
        }

        private struct Supporter
        {
            public string DisplayName { get; set; }

            public float Probability { get; set; }

            public int Tier { get; set; }
        }

        /// <summary>
        /// Describes one names asset: its id, file path and display name, plus a settable Hidden
        /// flag.
        /// </summary>
        public class Names
        {
            public Names(int assetId, string filePath, string displayName)
            {
                AssetId = assetId;
                FilePath = filePath;
                DisplayName = displayName;
            }

            public int AssetId { get; set; }

            public string DisplayName { get; }

            public string FilePath { get; }

            public bool Hidden { get; set; }
        }
    }
}

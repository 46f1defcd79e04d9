/*
 * Holds name lists for a names asset. The setters for city, first and last names remove duplicates
 * and sort them, while the station suffix lists are kept as given.
 */
using System.Linq;
using Newtonsoft.Json;

namespace QuateRel.AssetLoading.Surrogates {
    public class NamesAssetSurrogate {
        private string[] _cityNames;
        private string[] _firstNames;
        private string[] _lastNames;

        public string[] CityNames {
            get => _cityNames;
            // The list is sorted with the default string comparer, so [b, a, b] is stored as [a,
            // b]. Setting null throws, because Distinct rejects a null source.
            set => _cityNames = value.Distinct().OrderBy(x => x).ToArray();
        }

        public string DisplayName { get; set; }

        public string[] FirstNames {
            get => _firstNames;
            set => _firstNames = value.Distinct().OrderBy(x => x).ToArray();
        }

        public bool Hidden { get; set; }

        public string[] LastNames {
            get => _lastNames;
            set => _lastNames = value.Distinct().OrderBy(x => x).ToArray();
        }

        public string[] StationDirectionSuffixes { get; set; }
        public string[] StationSuffixes { get; set; }
    }
}

/*
 * Holds collection-wide storage settings read from JSON through a converter that rewrites the JSON
 * before normal population. The converter turns a legacy ItemGroupUris array into an ItemGroups
 * object. The obsolete speed multipliers are stored as reciprocal time multipliers, so older and
 * newer files fill the same properties.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.Storages.AssetLoading
{
    [JsonConverter(typeof(StorageCollectionAssetSurrogateBaseConverter))]
    public class StorageCollectionAssetSurrogateBase
    {
        private float? _maxWeight;

        public int? Capacity { get; set; }

        [Obsolete]
        public float LoadingSpeedMultiplier
        {
            set
            {
                // A speed of 1 leaves the time multiplier unset, which GetTime treats as 1. A
                // speed of 2 becomes a time multiplier of 0.5.
                if (value != 1)
                    LoadingTimeMultiplier = 1 / value;
            }
        }

        public float? LoadingTime { get; set; }
        public float? LoadingTimeMultiplier { get; set; }

        public float? MaxWeight
        {
            get => _maxWeight;
            set => _maxWeight = SetMaxWeight(value);
        }

        public string TargetUri { get; set; }

        [Obsolete]
        public float UnloadingSpeedMultiplier
        {
            set
            {
                if (value != 1)
                    UnloadingTimeMultiplier = 1 / (float?) value;
            }
        }

        public float? UnloadingTime { get; set; }
        public float? UnloadingTimeMultiplier { get; set; }

        private float? SetMaxWeight(float? value)
        {
            return value;
        }

        public class ItemInfoBase
        {
            public int? Capacity { get; set; }
            public bool? Hidden { get; set; }
        }

        private class StorageCollectionAssetSurrogateBaseConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => true;

            /// <summary>
            /// Each legacy URI becomes a key with a null value, so those groups fall back to
            /// collection settings. An ItemGroups object that already exists takes precedence.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                JsonSerializer serializer)
            {
                var obj = JObject.Load(reader);
                if (obj["ItemGroupUris"]?.Type == JTokenType.Array &&
                    !obj.ContainsKey(nameof(StorageCollectionAssetSurrogate.ItemGroups)))
                {
                    var itemGroups = new JObject();
                    foreach (var itemGroupUri in obj["ItemGroupUris"])
                        itemGroups.Add(itemGroupUri.Value<string>(), null);

                    obj["ItemGroups"] = itemGroups;
                }

                // The requested concrete type is created, so the attribute on this base class
                // serves every derived surrogate.
                var surrogate = Activator.CreateInstance(objectType);
                using var objReader = obj.CreateReader();
                serializer.Populate(objReader, surrogate);
                return surrogate;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}

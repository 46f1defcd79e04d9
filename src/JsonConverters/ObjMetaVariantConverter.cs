/*
 * Reads a variant entry written in either of two shapes. One is an object with a Materials map and
 * an optional nested Variants map; the other is a bare object that is itself the materials map
 * keyed by integer. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.JsonConverters {
  public class ObjMetaVariantConverter : JsonConverter {
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) {
      return objectType == typeof(ObjMetaAssetSurrogate.VariantInfo);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      var jObject = JObject.Load(reader);
      // The presence of a Materials key decides the shape; in the nested form Variants stays null
      // when absent, and nested entries are read through the same serializer.
      if (jObject["Materials"] != null) {
        return new ObjMetaAssetSurrogate.VariantInfo {
          Materials = jObject["Materials"].ToObject<Dictionary<int, PaletteMaterial>>(serializer),
          Variants = jObject["Variants"]?.ToObject<Dictionary<string, ObjMetaAssetSurrogate.VariantInfo>>(serializer)
        };
      }

      // Example: {"0": {...}, "3": {...}} yields Materials with keys 0 and 3 and no Variants.
      return new ObjMetaAssetSurrogate.VariantInfo {
        Materials = jObject.ToObject<Dictionary<int, PaletteMaterial>>(serializer)
      };
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      throw new NotSupportedException();
    }
  }
}

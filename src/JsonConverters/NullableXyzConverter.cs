/*
 * Handles nullable Xyz by mapping JSON null to null in both directions and passing every other
 * value to XyzConverter for its own format.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class NullableXyzConverter : XyzConverter {
    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Xyz?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }

      return base.ReadJson(reader, objectType, existingValue, serializer);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      // A Xyz? that has a value boxes as a plain Xyz, which is what the base WriteJson receives.
      if (((Xyz?) value).HasValue) {
        base.WriteJson(writer, value, serializer);
      }
      else {
        writer.WriteNull();
      }
    }
  }
}

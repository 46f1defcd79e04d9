/*
 * Handles nullable Vector3 by mapping JSON null to null in both directions and passing every
 * non-null value to Vector3Converter, which uses the three-element array form.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class NullableVector3Converter : Vector3Converter {
    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Vector3?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }

      return base.ReadJson(reader, objectType, existingValue, serializer);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      // A Vector3? that has a value boxes as a plain Vector3, so the base converter's cast
      // succeeds.
      if (((Vector3?) value).HasValue) {
        base.WriteJson(writer, value, serializer);
      }
      else {
        writer.WriteNull();
      }
    }
  }
}

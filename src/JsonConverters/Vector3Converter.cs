/*
 * Converts Vector3 to and from a three-element JSON array [x, y, z]; NullableVector3Converter
 * builds on it for Vector3?. The raw output uses the invariant culture, so numbers keep a dot as
 * the decimal separator whatever the system locale.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class Vector3Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Vector3);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      // Extra elements are ignored, and a shorter array makes the index lookup throw.
      var jArray = JArray.Load(reader);
      return new Vector3(jArray[0].Value<float>(), jArray[1].Value<float>(), jArray[2].Value<float>());
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      var vector = (Vector3) value;
      writer.WriteRawValue(string.Format(CultureInfo.InvariantCulture, "[{0}, {1}, {2}]",
        vector.x,
        vector.y,
        vector.z
      ));
    }
  }
}

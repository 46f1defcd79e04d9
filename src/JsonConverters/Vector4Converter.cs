/*
 * Converts Vector4 to and from a four-element JSON array [x, y, z, w], written as raw text with
 * the invariant culture so the decimal separator does not follow the system locale.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class Vector4Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Vector4);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      var jArray = JArray.Load(reader);
      return new Vector4(jArray[0].Value<float>(), jArray[1].Value<float>(), jArray[2].Value<float>(),
        jArray[3].Value<float>());
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      var vector = (Vector4) value;
      // WriteRawValue inserts the text unchecked, so the formatted string must itself be valid
      // JSON; for example, (1, 0.5, 0, 2) is written as [1, 0.5, 0, 2].
      writer.WriteRawValue(string.Format(CultureInfo.InvariantCulture, "[{0}, {1}, {2}, {3}]",
        vector.x,
        vector.y,
        vector.z,
        vector.w
      ));
    }
  }
}

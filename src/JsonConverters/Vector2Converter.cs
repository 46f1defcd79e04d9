/*
 * Converts Vector2 to and from a two-element JSON array [x, y]. Reading goes through JArray;
 * writing emits raw text formatted with the invariant culture, so the decimal separator is always
 * a dot.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class Vector2Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Vector2);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      // Elements past the second are ignored; an array with fewer than two makes the index lookup
      // throw.
      var jArray = JArray.Load(reader);
      return new Vector2(jArray[0].Value<float>(), jArray[1].Value<float>());
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      var vector = (Vector2) value;
      writer.WriteRawValue(string.Format(CultureInfo.InvariantCulture, "[{0}, {1}]",
        vector.x,
        vector.y
      ));
    }
  }
}

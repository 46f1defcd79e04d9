/*
 * Converts Color32 values to and from a JSON string. Reading passes the string token to
 * ColorHelper.FromHexString, and writing emits the result of ToHexString. CanConvert accepts only
 * the exact Color32 type.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.JsonConverters {
  public class Color32Converter : JsonConverter {
    public override bool CanRead {
      get { return true; }
    }

    public override bool CanConvert(Type objectType) {
      return objectType == typeof(Color32);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      return ColorHelper.FromHexString((string) reader.Value);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      var color = (Color32) value;
      writer.WriteValue(color.ToHexString());
    }
  }
}

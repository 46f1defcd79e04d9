/*
 * Reads a JSON number into a byte, treating integers as already on the 0 to 255 scale and
 * floating-point numbers as fractions of 255. Writing is not supported, and CanConvert throws, so
 * the converter works only where it is chosen without that check, such as through a JsonConverter
 * attribute.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.JsonConverters {
    public class FloatToByteConverter : JsonConverter {
        public override bool CanWrite => false;
        public override bool CanConvert(Type objectType) {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // Out-of-range results are clamped before the cast: 300 gives 255, -4 gives 0, and the
            // float 2.0 scales to 510 and clamps to 255.
            return (byte)Mathf.Clamp(ReadInt(reader), 0, 255);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }

        private int ReadInt(JsonReader reader) {
            var token = JToken.Load(reader);
            switch (token.Type) {
                case JTokenType.Integer:
                    return token.Value<int>();
                case JTokenType.Float:
                    // A float of 0.2 becomes 51; any other token type, such as a string or null,
                    // throws.
                    return Mathf.RoundToInt(token.Value<float>() * 255);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}

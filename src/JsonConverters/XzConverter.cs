/*
 * Newtonsoft converter for Xz. It reads either an object with X and Z properties or an array of
 * two numbers, and it always writes the array form.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.JsonConverters
{
    public class XzConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Xz);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            // In the object form, property names must match the member names, each read as an int.
            if (reader.TokenType == JsonToken.StartObject)
            {
                JObject obj = JObject.Load(reader);
                return new Xz(
                    obj.GetValue(nameof(Xz.X)).Value<int>(),
                    obj.GetValue(nameof(Xz.Z)).Value<int>());
            }
            
            // Any other token is loaded as an array: [5, -2] gives X=5, Z=-2, and extra elements
            // are ignored.
            JArray arr = JArray.Load(reader);
            return new Xz(
                arr[0].Value<int>(),
                arr[1].Value<int>());
        }

        public override void WriteJson(
            JsonWriter writer,
            object value,
            JsonSerializer serializer)
        {
            Xz xz = (Xz)value;
            // Raw invariant-culture output, so X=3, Z=-8 is written as [3, -8].
            writer.WriteRawValue(string.Format(CultureInfo.InvariantCulture, "[{0}, {1}]", xz.X, xz.Z));
        }
    }
}

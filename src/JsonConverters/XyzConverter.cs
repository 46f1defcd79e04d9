/*
 * Newtonsoft converter for Xyz. It reads either an object with X, Y and Z properties or an array
 * of three numbers, and it always writes the array form.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.JsonConverters
{
    public class XyzConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Xyz);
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
                return new Xyz(
                    obj.GetValue(nameof(Xyz.X)).Value<int>(),
                    obj.GetValue(nameof(Xyz.Y)).Value<int>(),
                    obj.GetValue(nameof(Xyz.Z)).Value<int>());
            }
            
            // Any other token is loaded as an array: [1, 2, 3] gives X=1, Y=2, Z=3, and elements
            // past the third are ignored.
            JArray arr = JArray.Load(reader);
            return new Xyz(
                arr[0].Value<int>(), 
                arr[1].Value<int>(),
                arr[2].Value<int>());
        }

        public override void WriteJson(
            JsonWriter writer, 
            object value,
            JsonSerializer serializer)
        {
            Xyz xyz = (Xyz)value;
            // Writes raw text with the invariant culture, so X=-4, Y=0, Z=7 becomes [-4, 0, 7]
            // whatever the user's locale.
            writer.WriteRawValue(string.Format(CultureInfo.InvariantCulture, "[{0}, {1}, {2}]", xyz.X, xyz.Y, xyz.Z));
        }
    }
}

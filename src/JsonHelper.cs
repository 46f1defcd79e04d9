/*
 * Builds the Newtonsoft.Json settings used for serialization: indented output, enums written as
 * their names, and the custom converters listed below. Each call returns a new settings object, so
 * a caller can change its copy without affecting other callers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuateRel.JsonConverters;

namespace QuateRel {
    public static class JsonHelper {
        public static JsonSerializerSettings GetDefaultSettings() {
            var settings = new JsonSerializerSettings {
                Formatting = Formatting.Indented
            };
            settings.Converters.Add(new StringEnumConverter());
            settings.Converters.Add(new Vector2Converter());
            settings.Converters.Add(new Vector3Converter());
            settings.Converters.Add(new NullableVector3Converter());
            settings.Converters.Add(new Vector4Converter());
            settings.Converters.Add(new Color32Converter());
            settings.Converters.Add(new XzConverter());
            settings.Converters.Add(new XyzConverter());
            settings.Converters.Add(new NullableXyzConverter());
            settings.Converters.Add(new ObjMetaVariantConverter());
            return settings;
        }
    }
}

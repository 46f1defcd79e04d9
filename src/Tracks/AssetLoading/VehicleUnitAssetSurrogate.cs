/*
 * Describes a vehicle unit as read from JSON asset data, with nested types for camera spots, day
 * and night liveries, lights and interior submeshes. A private converter attached to this type
 * creates the requested type and populates it. It accepts Liveries either as a name-keyed object
 * or as an array, and from an array it uses only the first MeshUri. Wagons are stripped of Power
 * and Reliability after deserialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Tracks.AssetLoading
{
    [JsonConverter(typeof(VehicleUnitAssetSurrogateConverter))]
    public abstract class VehicleUnitAssetSurrogate
    {
        public float? AnimationReferenceWheelRadius { get; set; }

        public CameraSpotInfo[] CameraSpots { get; set; }

        public string Coupling1Uri { get; set; }

        public string Coupling2Uri { get; set; }

        public float? ExplosionForce { get; set; }

        public bool Explosive { get; set; }

        public string Generation { get; set; }

        public bool Hidden { get; set; }

        public float? Length { get; set; }

        public Dictionary<string, LiveryInfo> Liveries { get; set; }

        public string MeshUri { get; set; }

        public float? Power { get; set; }

        public double? Price { get; set; }

        public double? PriceMultiplier { get; set; }

        public ReliabilityGrade? Reliability { get; set; }

        public string ResearchUri { get; set; }

        public double? RunningCosts { get; set; }

        public double? RunningCostsMultiplier { get; set; }

        public SubmeshInfoSurrogate[] Submeshes { get; set; }

        public float? SuspensionSoftnessMultiplier { get; set; }

        public string[] Tags { get; set; }

        public VehicleUnitType Type { get; set; }

        public float? VelocityLimit { get; set; }

        public float Weight { get; set; }

        /// <summary>
        /// Whatever the JSON says, a wagon ends up with null Power and Reliability once this
        /// callback runs.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Type == VehicleUnitType.Wagon)
            {
                Power = null;
                Reliability = null;
            }
        }

        public class CameraSpotInfo
        {
            public Vector3 Position { get; set; }

            public float Rotation { get; set; }

            public bool ShowInterior { get; set; }
        }

        public class DayLiveryInfo : LiveryInfoBase
        {
            public NightLiveryInfo[] NightLiveries { get; set; }
        }

        public class LightInfo
        {
            public Color32 Color { get; set; }

            public float Intensity { get; set; }

            public Vector3 Position { get; set; }

            public float Range { get; set; }

            public Vector3 Rotation { get; set; }

            public float SpotAngle { get; set; }

            public LightType Type { get; set; }
        }

        /// <summary>
        /// Adds nothing to DayLiveryInfo; it is the type used for Liveries entries.
        /// </summary>
        public class LiveryInfo : DayLiveryInfo
        {
        }

        public abstract class LiveryInfoBase
        {
            public Dictionary<string, string> Meshes { get; set; }
        }

        public class NightLiveryInfo : LiveryInfoBase
        {
            public LightInfo[] Lights { get; set; }
        }

        public class VehicleInteriorInfo
        {
            public bool HideExterior { get; set; }

            public string MeshUri { get; set; }

            public class VehicleInteriorSubmeshInfo
            {
                public Dictionary<TransformProperty, Dictionary<float, float>> BrakeAnimation { get; set; }

                public string MeshUri { get; set; }

                public Dictionary<TransformProperty, Dictionary<float, float>> PowerAndBrakeAnimation { get; set; }

                public Dictionary<TransformProperty, Dictionary<float, float>> PowerAnimation { get; set; }

                public Dictionary<TransformProperty, Dictionary<float, float>> VelocityAnimation { get; set; }

                /// <summary>
                /// Turns each property's key-value table into an AnimationCurve via
                /// Helper.ToAnimationCurve; a missing table gives null, not an empty dictionary.
                /// </summary>
                protected static Dictionary<TransformProperty, AnimationCurve> CreateSubmeshAnimation(Dictionary<TransformProperty, Dictionary<float, float>> submeshInfoAnimation)
                {
                    if (submeshInfoAnimation == null)
                        return null;

                    return submeshInfoAnimation.ToDictionary(x => x.Key, x => Helper.ToAnimationCurve(x.Value, false));
                }

                /// <summary>
                /// Assigns the mesh and all four animations, so any animation missing from the JSON
                /// is null on the submesh.
                /// </summary>
                protected void SetBaseProperties(UnityEngine.Mesh mesh, VehicleInteriorSubmesh submesh)
                {
                    submesh.Mesh = mesh;
                    submesh.BrakeAnimation = CreateSubmeshAnimation(BrakeAnimation);
                    submesh.PowerAndBrakeAnimation = CreateSubmeshAnimation(PowerAndBrakeAnimation);
                    submesh.PowerAnimation = CreateSubmeshAnimation(PowerAnimation);
                    submesh.VelocityAnimation = CreateSubmeshAnimation(VelocityAnimation);
                }
            }
        }

        /// <summary>
        /// Read-only: CanWrite is false and WriteJson throws NotSupportedException.
        /// </summary>
        private class VehicleUnitAssetSurrogateConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return true;
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var jObject = JObject.Load(reader);
                // objectType is the concrete requested type; Activator.CreateInstance throws for
                // an abstract one, so only subclasses can be built.
                var surrogate = (VehicleUnitAssetSurrogate)Activator.CreateInstance(objectType);

                // Array form: {"Liveries":[{"MeshUri":"m"}]} is populated without Liveries, which
                // stays null, and MeshUri becomes "m", overriding any top-level MeshUri. Elements
                // after the first are ignored, and an empty array throws.
                if (jObject["Liveries"] is JToken liveries && liveries.Type == JTokenType.Array)
                {
                    // The copy is trimmed so that jObject still holds Liveries for reading the
                    // first element afterwards.
                    var oldJObject = new JObject(jObject);
                    oldJObject.Remove("Liveries");

                    serializer.Populate(oldJObject.CreateReader(), surrogate);

                    surrogate.MeshUri = jObject["Liveries"][0]["MeshUri"].Value<string>();
                }
                else
                {
                    serializer.Populate(jObject.CreateReader(), surrogate);
                }

                return surrogate;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}

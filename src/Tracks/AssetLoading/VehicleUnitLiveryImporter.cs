/*
 * Turns a livery description into entries in a shared livery collection, one for the day and one
 * per night variant, and adds light objects under the vehicle's transform. Each entry maps source
 * meshes to replacement meshes, both resolved through MeshVariantManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.Tracks.AssetLoading
{
    public class VehicleUnitLiveryImporter
    {
        private readonly VehicleUnitLiveryCollection _liveries;

        private readonly Transform _transform;

        public VehicleUnitLiveryImporter(Transform transform, VehicleUnitLiveryCollection liveries)
        {
            _transform = transform;
            _liveries = liveries;
        }

        /// <summary>
        /// The day livery is imported at index 0, and night variant i is imported at index i.
        /// </summary>
        public void Import(string name, DisplayString displayName, VehicleUnitAssetSurrogate.LiveryInfo liveryInfo)
        {
            var meshes = ToMeshes(liveryInfo.Meshes);
            ImportLivery(name, displayName, TimeOfDay.Day, 0, liveryInfo, meshes);

            if (liveryInfo.NightLiveries != null)
            {
                for (int i = 0; i < liveryInfo.NightLiveries.Length; i++)
                {
                    // Each night variant starts from a copy of the day mapping: day {A→B} with
                    // night {A→C, D→E} gives {A→C, D→E}, and a night variant with no meshes keeps
                    // {A→B}.
                    var meshesForThisNightLivery = new Dictionary<UnityEngine.Mesh, UnityEngine.Mesh>(meshes);
                    var nightLiveryInfo = liveryInfo.NightLiveries[i];
                    foreach (var (from, to) in ToMeshes(nightLiveryInfo.Meshes))
                    {
                        meshesForThisNightLivery[from] = to;
                    }

                    ImportLivery(name, displayName, TimeOfDay.Night, i, nightLiveryInfo, meshesForThisNightLivery);
                }
            }
        }

        private static Dictionary<UnityEngine.Mesh, UnityEngine.Mesh> ToMeshes(Dictionary<string, string> liveryInfoMeshes)
        {
            // A null table gives an empty mapping; ToDictionary throws if two keys resolve to the
            // same mesh.
            return (liveryInfoMeshes ?? new Dictionary<string, string>()).ToDictionary(x => LazyManager<MeshVariantManager>.Current.Get(x.Key), x => LazyManager<MeshVariantManager>.Current.Get(x.Value));
        }

        private void ImportLights(VehicleUnitAssetSurrogate.NightLiveryInfo nightLiveryInfo, string transformName)
        {
            // Each night variant's lights sit under Lights/<livery name> and start inactive.
            var gameObject = _transform.GetOrAddChild("Lights").transform.AddChild(transformName);
            gameObject.SetActive(false);
            foreach (var lightInfo in nightLiveryInfo.Lights)
            {
                // Any type other than point or spot throws ArgumentException.
                if (lightInfo.Type != LightType.Point && lightInfo.Type != LightType.Spot)
                    throw new ArgumentException("Only Point and Spot light types are supported.");

                var light = gameObject.transform.AddChild("Light").AddComponent<Light>();
                light.transform.localPosition = lightInfo.Position;
                light.transform.localRotation = Quaternion.Euler(lightInfo.Rotation);
                light.type = lightInfo.Type;
                light.color = lightInfo.Color;
                light.intensity = lightInfo.Intensity;
                light.range = lightInfo.Range;
                light.spotAngle = lightInfo.SpotAngle;
            }

            // Set whenever a night variant has a Lights list, even an empty one.
            _liveries.HasLights = true;
        }

        private void ImportLivery(string name, DisplayString displayName, TimeOfDay timeOfDay, int index, VehicleUnitAssetSurrogate.LiveryInfoBase liveryInfo, Dictionary<UnityEngine.Mesh, UnityEngine.Mesh> meshes)
        {
            var vehicleUnitLivery = VehicleUnitLivery.Create(_liveries, name, displayName, timeOfDay, index, meshes);

            // Only night variants that list lights get light objects; day liveries never do.
            if (liveryInfo is VehicleUnitAssetSurrogate.NightLiveryInfo nightLiveryInfo && nightLiveryInfo.Lights != null)
                ImportLights(nightLiveryInfo, vehicleUnitLivery.name);
        }
    }
}

/*
 * Builds vehicle unit GameObjects and their shared data from asset data, as a base for handlers of
 * specific vehicle kinds. ImportVehicleUnit loads the surrogate and creates the object with a
 * collider, a kinematic rigidbody and an exterior mesh child. It fills shared data through the
 * overridable CreateSharedData, imports the liveries and selects the default one. ImportInterior,
 * ImportAnimation and CalculateBounds work on a unit built this way, and RegisterRecipe and
 * RegisterSurrogate hand the result to the recipe and unit managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Localization;
using QuateRel.Researches;
using QuateRel.UI;

namespace QuateRel.Tracks.AssetLoading
{
    public abstract class VehicleUnitAssetHandler<TVehicleUnitAssetSurrogate, TVehicleUnit, TVehicleUnitSharedData, TVehicleCoupling, TVehicleRecipe>
        : AssetHandler
        where TVehicleUnitAssetSurrogate : VehicleUnitAssetSurrogate
        where TVehicleUnit : VehicleUnit
        where TVehicleUnitSharedData : VehicleUnitSharedData
        where TVehicleCoupling : VehicleCoupling
        where TVehicleRecipe : VehicleRecipe, new()
    {
        /// <summary>
        /// The list goes to AddAnimation along with the exterior transform and both submesh lists;
        /// whatever the list holds afterwards becomes ExteriorSubmeshFilters.
        /// </summary>
        protected static void ImportAnimation(VehicleUnitAssetSurrogate surrogate, VehicleUnit vehicleUnit)
        {
            var exteriorSubmeshFilters = new List<MeshFilter>();
            vehicleUnit.ExteriorAnimation = AssetHandlerHelper.AddAnimation(vehicleUnit.ExteriorTransform, surrogate.Submeshes, null, vehicleUnit.SharedData.Submeshes, exteriorSubmeshFilters);
            vehicleUnit.ExteriorSubmeshFilters = exteriorSubmeshFilters.ToArray();
        }

        /// <summary>
        /// CumulativeBounds spans the MeshRenderers under the unit, while Bounds is the exterior
        /// renderer alone. GetComponentsInChildren skips inactive objects, so a freshly added
        /// interior, which starts inactive, is not counted.
        /// </summary>
        protected void CalculateBounds(VehicleUnit vehicleUnit)
        {
            var meshRenderers = vehicleUnit.GetComponentsInChildren<MeshRenderer>();

            // A default Bounds is a zero-size box at the origin, so the result always contains the
            // world origin as well as each renderer's world-space bounds.
            Bounds bounds = new Bounds();

            foreach (var meshRenderer in meshRenderers)
            {
                bounds.Encapsulate(meshRenderer.bounds);
            }

            vehicleUnit.SharedData.CumulativeBounds = bounds;
            vehicleUnit.SharedData.Bounds = vehicleUnit.ExteriorMeshRenderer.bounds;
        }

        /// <summary>
        /// Copies and converts surrogate values into a new shared data object; derived handlers can
        /// override this to add their own fields.
        /// </summary>
        protected virtual TVehicleUnitSharedData CreateSharedData(AssetInfo assetInfo, TVehicleUnitAssetSurrogate surrogate)
        {
            var sharedData = AssetHandlerHelper.CreateSharedData<TVehicleUnitSharedData>(assetInfo);

            sharedData.AssetId = assetInfo.Id;
            sharedData.DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo);
            sharedData.Description = AssetHandlerHelper.GetString(assetInfo, "Description");
            sharedData.Type = surrogate.Type;

            // Without a limit, VelocityLimit keeps its default; a given value goes through
            // UnitsHelper.KphToMps.
            if (surrogate.VelocityLimit.HasValue)
                sharedData.VelocityLimit = UnitsHelper.KphToMps(surrogate.VelocityLimit.Value);

            sharedData.BaseWeight = surrogate.Weight * 1000;

            // Wagons never get Power here. For other types the value is scaled by 1000, so 1.5
            // becomes 1500; weight is scaled the same way, so 40 becomes 40000.
            if (surrogate.Power.HasValue && surrogate.Type != VehicleUnitType.Wagon)
                sharedData.Power = surrogate.Power.Value * 1000;

            sharedData.Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.MeshUri);
            // A missing coupling URI leaves the coupling null without querying the library.
            sharedData.Coupling1 = surrogate.Coupling1Uri == null ? default : Manager<AssetLibrary>.Current.Get<TVehicleCoupling>(surrogate.Coupling1Uri);
            sharedData.Coupling2 = surrogate.Coupling2Uri == null ? default : Manager<AssetLibrary>.Current.Get<TVehicleCoupling>(surrogate.Coupling2Uri);
            // One over the reference wheel's circumference: radius 0.5 gives 1 / (0.5 × 2π) ≈
            // 0.318. Without a radius the multiplier is 1.
            sharedData.AnimationSpeedMultiplier = surrogate.AnimationReferenceWheelRadius == null ? 1 : 1f / (surrogate.AnimationReferenceWheelRadius.Value * (float)Math.PI * 2f);
            sharedData.Explosive = surrogate.Explosive;
            sharedData.ExplosiveStrength = surrogate.ExplosionForce;
            sharedData.SuspensionSoftness = surrogate.SuspensionSoftnessMultiplier ?? 1f;
            // A missing camera spot list yields an empty array, never null.
            sharedData.CameraSpots = surrogate.CameraSpots?.Select(x => new VehicleUnitSharedData.CameraSpot { ShowInterior = x.ShowInterior, Position = x.Position, Rotation = x.Rotation })?.ToArray() ?? new VehicleUnitSharedData.CameraSpot[0];

            return sharedData;
        }

        /// <summary>
        /// SharedData.Interior must already be set, because its mesh and submeshes are read
        /// directly. The interior is built as an inactive child of the exterior transform.
        /// </summary>
        protected void ImportInterior(VehicleUnit vehicleUnit)
        {
            var interior = vehicleUnit.SharedData.Interior;
            var interiorGameObject = vehicleUnit.ExteriorTransform.AddChild("Interior");
            interiorGameObject.SetActive(false);

            // Interior
            var interiorMeshFilter = interiorGameObject.AddMeshRenderer(interior.Mesh).GetComponent<MeshFilter>();
            vehicleUnit.InteriorMeshFilter = interiorMeshFilter;

            var submeshCount = interior.SubmeshCount;
            // With no submeshes, InteriorSubmeshFilters is not assigned. Otherwise submesh i gets
            // a child Submesh{i} under a Submeshes node, so filter i matches submesh i.
            if (submeshCount > 0)
            {
                var interiorSubmeshFilters = new List<MeshFilter>();
                var submeshesTransform = interiorGameObject.transform.GetOrAddChild("Submeshes").transform;

                for (int i = 0; i < submeshCount; i++)
                {
                    var name = string.Format("Submesh{0}", i);
                    var mesh = interior.GetSubmeshMesh(i);
                    var meshFilter = AssetHandlerHelper.AddChildTransform(submeshesTransform, name, mesh).GetComponent<MeshFilter>();
                    interiorSubmeshFilters.Add(meshFilter);
                }

                vehicleUnit.InteriorSubmeshFilters = interiorSubmeshFilters.ToArray();
            }
        }

        /// <summary>
        /// Returns the loaded surrogate and the built unit through out parameters so the derived
        /// handler can finish them.
        /// </summary>
        protected void ImportVehicleUnit(AssetInfo assetInfo, out TVehicleUnitAssetSurrogate surrogate, out TVehicleUnit vehicleUnit, float autoLengthPadding)
        {
            surrogate = LoadData<TVehicleUnitAssetSurrogate>(assetInfo, null, null);

            var gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri);
            var boxCollider = gameObject.AddComponent<BoxCollider>();
            var rigidbody = gameObject.AddComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            // Mass is a fifth of the scaled weight: weight 40 gives 40 × 1000 / 5 = 8000.
            rigidbody.mass = surrogate.Weight * 1000 / 5;
            var sharedData = CreateSharedData(assetInfo, surrogate);

            var exteriorGameObject = new GameObject("Exterior");
            exteriorGameObject.transform.parent = gameObject.transform;
            var meshFilter = exteriorGameObject.AddComponent<MeshFilter>();
            var meshRenderer = exteriorGameObject.AddComponent<MeshRenderer>();
            meshRenderer.sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;

            vehicleUnit = gameObject.AddComponent<TVehicleUnit>();
            vehicleUnit.SharedData = sharedData;
            vehicleUnit.BoxCollider = boxCollider;
            vehicleUnit.Rigidbody = rigidbody;
            vehicleUnit.ExteriorTransform = exteriorGameObject.transform;
            vehicleUnit.ExteriorMeshFilter = meshFilter;
            vehicleUnit.ExteriorMeshRenderer = meshRenderer;

            // ImportLiveries always creates a "default" livery, which SetLivery below relies on.
            ImportLiveries(vehicleUnit.ExteriorTransform, assetInfo, surrogate, sharedData.Liveries);
            // An explicit Length wins; otherwise it is the mesh depth plus padding, e.g. 12 + 0.5
            // = 12.5.
            vehicleUnit.SharedData.Length = surrogate.Length ?? (vehicleUnit.SharedData.Mesh.bounds.size.z + autoLengthPadding);
            vehicleUnit.SetLivery("default");
        }

        /// <summary>
        /// Wraps the unit in a recipe with one section holding only that unit. Research and tags
        /// are set only when the surrogate names them.
        /// </summary>
        protected void RegisterRecipe(TVehicleUnitAssetSurrogate surrogate, VehicleUnit vehicleUnit)
        {
            var vehicleRecipe = new TVehicleRecipe
            {
                AssetId = vehicleUnit.SharedData.AssetId,
                DisplayName = vehicleUnit.SharedData.DisplayName,
                Description = vehicleUnit.SharedData.Description,
                Generation = Generation.Parse(surrogate.Generation),
                Hidden = surrogate.Hidden,
                Sections = new VehicleRecipeSection[]
                {
                    new VehicleRecipeSection(1, 1, 1)
                    {
                        Units = new VehicleRecipeSectionUnit[] { new VehicleRecipeSectionUnit { Unit = vehicleUnit } }
                    }
                }
            };

            if (surrogate.ResearchUri != null)
                vehicleRecipe.Research = Manager<AssetLibrary>.Current.Get<Research>(surrogate.ResearchUri);

            if (surrogate.Tags != null)
                vehicleRecipe.SetTags(surrogate.Tags);
            
            LazyManager<VehicleRecipeManager>.Current.Register(vehicleRecipe);
        }

        protected void RegisterSurrogate(int assetId, TVehicleUnitAssetSurrogate surrogate)
        {
            LazyManager<VehicleUnitManager>.Current.RegisterSurrogate(assetId, surrogate);
        }

        /// <summary>
        /// Imports "default" first, from the surrogate's entry or from an empty LiveryInfo when
        /// there is none, then each other livery with a display name looked up by its key.
        /// </summary>
        private static void ImportLiveries(Transform transform, AssetInfo assetInfo, TVehicleUnitAssetSurrogate surrogate, VehicleUnitLiveryCollection result)
        {
            void ImportDefaultLivery(VehicleUnitLiveryImporter liveryImporter, VehicleUnitAssetSurrogate.LiveryInfo defaultLivery)
            {
                liveryImporter.Import(
                    "default",
                    S.VehicleLiveryDefaultDisplayName,
                    defaultLivery);
            }
            
            var liveryImporter = new VehicleUnitLiveryImporter(transform, result);

            var liveries = surrogate.Liveries ?? new Dictionary<string, VehicleUnitAssetSurrogate.LiveryInfo>();
            if (liveries.TryGetValue("default", out var defaultLivery))
            {
                ImportDefaultLivery(liveryImporter, defaultLivery);
                // Removing the key stops the loop below from importing it twice, and it also
                // removes "default" from the surrogate's own Liveries dictionary.
                liveries.Remove("default");
            }
            else
            {
                ImportDefaultLivery(liveryImporter, new VehicleUnitAssetSurrogate.LiveryInfo());
            }

            foreach (var (name, liveryInfo) in liveries)
            {
                var displayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo, name);
                liveryImporter.Import(name, displayName, liveryInfo);
            }
        }
    }
}

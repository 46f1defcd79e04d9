/*
 * Turns loaded asset descriptions (surrogates) into Unity objects, shared data and registered
 * recipes. The building import methods load a surrogate, create a game object under the asset
 * library's parent, add the building component and its shared data, and then expand each livery
 * through a chain of ImportBuildingLiveries overloads into biome, day and night variants with
 * their meshes and lights. Smaller builders attach submesh animations with sound events, clipping
 * planes, smoke and gradients to a given parent. Localized text is looked up in the current locale
 * under keys made of the asset Uri, '#', and a property name, and GetStringOrKey falls back to the
 * key itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Buildings;
using QuateRel.Buildings.AssetLoading;
using QuateRel.AssetManagement;
using QuateRel.Localization;
using QuateRel.Researches;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors.AssetLoading;
using UnityEngine;

namespace QuateRel.AssetLoading
{
  public static class AssetHandlerHelper
  {
    /// <summary>
    /// Property suffix for localized names; GetKey joins it to the Uri, e.g.
    /// "pack/house.obj#DisplayName".
    /// </summary>
    public const string DisplayNamePropertyName = "DisplayName";

    /// <summary>
    /// Passes fresh lists, so the collected meshes and mesh filters are discarded; use the longer
    /// overload to receive them.
    /// </summary>
    public static Animation AddAnimation(Component parent, SubmeshInfoSurrogate[] submeshes, SoundInfoSurrogate[] sounds)
    {
      return AddAnimation(parent, submeshes, sounds, new List<Mesh>(), new List<MeshFilter>());
    }

    /// <summary>
    /// Appends each submesh's mesh to result and its MeshFilter to meshFilters, both owned by the
    /// caller. Returns null and does nothing else when submeshes is null or empty, so sounds are
    /// then ignored as well.
    /// </summary>
    public static Animation AddAnimation(Component parent, SubmeshInfoSurrogate[] submeshes, SoundInfoSurrogate[] sounds, List<Mesh> result, List<MeshFilter> meshFilters)
    {
      if (submeshes == null || submeshes.Length == 0)
        return null;
      AnimationClip clip = new AnimationClip()
      {
        legacy = true,
        name = "Default"
      };
      // All submeshes hang under one "Submeshes" child of parent; GetOrAddChild reuses that child
      // if it already exists.
      Transform transform1 = parent.transform.GetOrAddChild("Submeshes").transform;
      // Submeshes are numbered from 1, giving children named Submesh1, Submesh2, and so on.
      int index = 1;
      foreach (SubmeshInfoSurrogate submesh in submeshes)
      {
        string name = string.Format("Submesh{0}", index);
        Mesh mesh1 = LazyManager<MeshVariantManager>.Current.Get(submesh.MeshUri);
        Transform childTransform = AssetHandlerHelper.AddChildTransform(transform1, name, mesh1, Vector3.zero);
        meshFilters.Add(childTransform.GetComponent<MeshFilter>());
        // Curve paths are relative to parent's game object, e.g. "Submeshes/Submesh2", which is
        // why both the clip sampling and the Animation component use parent.gameObject.
        foreach (KeyValuePair<TransformAnimationProperty, Dictionary<float, float>> keyValuePair in submesh.DefaultAnimation)
          clip.SetCurve(transform1.name + "/" + name, typeof (Transform), AssetHandlerHelper.GetPropertyName(keyValuePair.Key), Helper.ToAnimationCurve(keyValuePair.Value, false));
        result.Add(mesh1);
        ++index;
      }
      // Applies the time-0 pose at once, so the submeshes start in their default position before
      // any playback.
      clip.SampleAnimation(parent.gameObject, 0.0f);
      if (sounds != null)
      {
        // num is the sound's index in the sounds array and also the order of the AudioSource
        // components added below, so a PlaySound receiver can map intParameter to its source.
        int num = 0;
        foreach (SoundInfoSurrogate sound in sounds)
        {
          AudioSource audioSource = parent.gameObject.AddComponent<AudioSource>();
          // Indexing [0] throws if the mixer has no group matching "Devices".
          audioSource.outputAudioMixerGroup = QuateRel.R.Audio.DefaultAudioMixer.FindMatchingGroups("Devices")[0];
          AudioClip audioClip = Manager<AssetLibrary>.Current.Get<AudioClip>(sound.SoundUri);
          audioSource.clip = audioClip;
          audioSource.playOnAwake = false;
          audioSource.dopplerLevel = 0.0f;
          // Fully 3D sound with no Doppler shift, fading linearly from full volume at the source
          // to silence at 80 units.
          audioSource.spatialBlend = 1f;
          audioSource.minDistance = 0.0f;
          audioSource.maxDistance = 80f;
          audioSource.rolloffMode = AudioRolloffMode.Linear;
          clip.AddEvent(new AnimationEvent()
          {
            functionName = "PlaySound",
            time = sound.Time,
            intParameter = num
          });
          ++num;
        }
      }
      // The Animation is added only after every curve and event is on the clip; playAutomatically
      // is off, so the "Default" clip runs only when played by name.
      Animation animation = parent.gameObject.AddComponent<Animation>();
      animation.playAutomatically = false;
      animation.AddClip(clip, clip.name);
      return animation;
    }

    /// <summary>
    /// Creates a named child under parent and gives it a mesh renderer for mesh, which may be null.
    /// </summary>
    public static Transform AddChildTransform(Component parent, string name, Mesh mesh = null, Vector3 position = default)
    {
      // The initializer sets parent before localPosition, so position is taken relative to the new
      // parent.
      GameObject gameObject = new GameObject(name)
      {
        transform = {
          parent = parent.transform ,
          localPosition = position
        }
      };
      gameObject.AddMeshRenderer(mesh);
      return gameObject.transform;
    }

    /// <summary>
    /// Each plane becomes a child named ClippingPlane1, ClippingPlane2, and so on, with its own
    /// local transform and mesh. hard chooses between the two clipping materials. A null array adds
    /// nothing.
    /// </summary>
    public static void AddClippingPlanes(Component parent, ClippingPlaneInfoSurrogate[] clippingPlanes, bool hard = false)
    {
      if (clippingPlanes == null)
        return;
      int num = 1;
      foreach (ClippingPlaneInfoSurrogate clippingPlane in clippingPlanes)
      {
        GameObject gameObject = new GameObject(string.Format("ClippingPlane{0}", num));
        Transform transform = gameObject.transform;
        transform.parent = parent.transform;
        transform.localPosition = clippingPlane.Position;
        transform.localEulerAngles = clippingPlane.Rotation;
        transform.localScale = clippingPlane.Scale;
        gameObject.AddComponent<MeshFilter>().sharedMesh = Manager<AssetLibrary>.Current.Get<Mesh>(clippingPlane.MeshUri);
        ((Renderer) gameObject.AddComponent<MeshRenderer>()).material = hard ? QuateRel.R.Materials.HardClippingPlaneMaterial : QuateRel.R.Materials.ClippingPlaneMaterial;
        ++num;
      }
    }

    /// <summary>
    /// Instantiates one copy of each referenced Smoke prefab, parents it to parent and then sets
    /// its local position.
    /// </summary>
    public static void AddSmokes(Component parent, SmokeInfoSurrogate[] smokes)
    {
      if (smokes == null)
        return;
      foreach (SmokeInfoSurrogate smoke in smokes)
      {
        Smoke original = Manager<AssetLibrary>.Current.Get<Smoke>(smoke.Uri);
        Component component = UnityEngine.Object.Instantiate<Smoke>(original);
        component.transform.parent = parent.transform;
        component.transform.localPosition = smoke.Position;
      }
    }

    /// <summary>
    /// The JetBrains annotations tell analyzers that code after this call may assume condition is
    /// true.
    /// </summary>
    [AssertionMethod]
    public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, string message)
    {
      if (!condition)
        throw new AssetMalformedException(message);
    }

    /// <summary>
    /// Price rules: an explicit Price wins, otherwise the volume-based default is used, and either
    /// one is scaled by PriceMultiplier (default 1). For example, a 2x1x2 size gives 4 * 650 =
    /// 2600, and a multiplier of 1.5 makes BasePrice 3900.
    /// </summary>
    public static T CreateBuildingSharedData<T>(AssetInfo assetInfo, PrimitiveBuildingAssetSurrogate surrogate, Xyz size) where T : BuildingSharedData
    {
      T instance = AssetHandlerHelper.CreateSharedData<T>(assetInfo);
      instance.AssetId = assetInfo.Id;
      instance.DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo);
      double? nullable1 = surrogate.Price;
      double num1 = nullable1 ?? AssetHandlerHelper.GetDefaultBasePrice(size);
      nullable1 = surrogate.PriceMultiplier;
      double num2 = nullable1 ?? 1.0;
      instance.BasePrice = num1 * num2;
      nullable1 = surrogate.RunningCosts;
      // The default running cost is derived from the final BasePrice, after its multiplier, so
      // this step must follow the BasePrice assignment. With BasePrice 3900 the default is about
      // 390, which is then scaled by RunningCostsMultiplier.
      double num3 = nullable1 ?? AssetHandlerHelper.GetDefaultBaseRunningCosts(instance.BasePrice);
      nullable1 = surrogate.RunningCostsMultiplier;
      double num4 = nullable1 ?? 1.0;
      instance.BaseRunningCosts = num3 * num4;
      instance.Generation = Generation.Parse(surrogate.Generation);
      // Category is set only for a non-empty CategoryUri; otherwise it keeps the value
      // CreateSharedData gave it.
      if (!string.IsNullOrEmpty(surrogate.CategoryUri))
        instance.Category = Manager<AssetLibrary>.Current.Get<AssetCategory>(surrogate.CategoryUri);
      return instance;
    }

    public static GameObject CreateGameObject(string name)
    {
      GameObject gameObject = new GameObject(name);
      // Every asset object is parented under the asset library's AssetsParent rather than left at
      // the scene root.
      gameObject.transform.SetParent(Manager<AssetLibrary>.Current.AssetsParent);
      return gameObject;
    }

    public static GameObject CreateGameObject(string name, Mesh mesh)
    {
      return AssetHandlerHelper.CreateGameObject(name).AddMeshRenderer(mesh);
    }

    /// <summary>
    /// Dictionary keys are gradient times and values are colors or alphas. A null dictionary leaves
    /// the new Gradient's default keys for that channel.
    /// </summary>
    public static Gradient CreateGradient(this Dictionary<float, Color32> colorKeys, Dictionary<float, float> alphaKeys)
    {
      Gradient gradient = new Gradient();
      if (colorKeys != null)
        gradient.colorKeys = colorKeys.Select<KeyValuePair<float, Color32>, GradientColorKey>((Func<KeyValuePair<float, Color32>, GradientColorKey>) (x => new GradientColorKey((Color) x.Value, x.Key))).ToArray<GradientColorKey>();
      if (alphaKeys != null)
        gradient.alphaKeys = alphaKeys.Select<KeyValuePair<float, float>, GradientAlphaKey>((Func<KeyValuePair<float, float>, GradientAlphaKey>) (x => new GradientAlphaKey(x.Value, x.Key))).ToArray<GradientAlphaKey>();
      return gradient;
    }

    /// <summary>
    /// Names the instance "SharedData(&lt;uri&gt;)" so it can be identified in the editor.
    /// </summary>
    public static T CreateSharedData<T>(AssetInfo assetInfo) where T : ScriptableObject
    {
      T instance = ScriptableObject.CreateInstance<T>();
      instance.name = "SharedData(" + assetInfo.Uri + ")";
      return instance;
    }

    /// <summary>
    /// Builds four immutable track pieces along z: caps at +2 and -2, straight pieces at +1 and -1,
    /// and nothing at 0. setType assigns the track type to each piece. The array is ordered +2, +1,
    /// -1, -2.
    /// </summary>
    public static TBuildingRecipeTrack[] Extend<TBuildingRecipeTrack, TTrackType>(
      int assetId,
      TTrackType straightType,
      TTrackType capType,
      System.Action<TBuildingRecipeTrack, TTrackType> setType)
      where TBuildingRecipeTrack : BuildingRecipeTrack, new()
    {
      TBuildingRecipeTrack buildingRecipeTrack1 = new TBuildingRecipeTrack();
      buildingRecipeTrack1.AssetId = assetId;
      buildingRecipeTrack1.Position = new Xyz(0, 0, 2);
      buildingRecipeTrack1.RebuildMode = RebuildMode.Immutable;
      TBuildingRecipeTrack buildingRecipeTrack2 = buildingRecipeTrack1;
      setType(buildingRecipeTrack2, capType);
      TBuildingRecipeTrack buildingRecipeTrack3 = new TBuildingRecipeTrack();
      buildingRecipeTrack3.AssetId = assetId;
      buildingRecipeTrack3.Position = new Xyz(0, 0, 1);
      buildingRecipeTrack3.RebuildMode = RebuildMode.Immutable;
      TBuildingRecipeTrack buildingRecipeTrack4 = buildingRecipeTrack3;
      setType(buildingRecipeTrack4, straightType);
      TBuildingRecipeTrack buildingRecipeTrack5 = new TBuildingRecipeTrack();
      buildingRecipeTrack5.AssetId = assetId;
      buildingRecipeTrack5.Position = new Xyz(0, 0, -1);
      buildingRecipeTrack5.RebuildMode = RebuildMode.Immutable;
      TBuildingRecipeTrack buildingRecipeTrack6 = buildingRecipeTrack5;
      setType(buildingRecipeTrack6, straightType);
      TBuildingRecipeTrack buildingRecipeTrack7 = new TBuildingRecipeTrack();
      buildingRecipeTrack7.AssetId = assetId;
      buildingRecipeTrack7.Position = new Xyz(0, 0, -2);
      // Only the -2 cap is turned 180 degrees, so it mirrors the +2 cap.
      buildingRecipeTrack7.Rotation = BuildingRotation.Rotate180;
      buildingRecipeTrack7.RebuildMode = RebuildMode.Immutable;
      TBuildingRecipeTrack buildingRecipeTrack8 = buildingRecipeTrack7;
      setType(buildingRecipeTrack8, capType);
      return new TBuildingRecipeTrack[4]
      {
        buildingRecipeTrack2,
        buildingRecipeTrack4,
        buildingRecipeTrack6,
        buildingRecipeTrack8
      };
    }

    public static DisplayString GetDisplayName(AssetInfo assetInfo)
    {
      return AssetHandlerHelper.GetString(assetInfo, "DisplayName");
    }

    public static DisplayString GetDisplayName(AssetInfo assetInfo, string liveryName)
    {
      return AssetHandlerHelper.GetString(assetInfo, liveryName + ":DisplayName");
    }

    public static DisplayString GetDisplayNameOrKey(AssetInfo assetInfo)
    {
      return AssetHandlerHelper.GetStringOrKey(assetInfo, "DisplayName");
    }

    public static DisplayString GetDisplayNameOrKey(AssetInfo assetInfo, string liveryName)
    {
      return AssetHandlerHelper.GetStringOrKey(assetInfo, liveryName + ":DisplayName");
    }

    /// <summary>
    /// For example, Uri "base/house.obj" and property "DisplayName" give
    /// "base/house.obj#DisplayName".
    /// </summary>
    public static string GetKey(AssetInfo assetInfo, string propertyName)
    {
      return assetInfo.Uri + "#" + propertyName;
    }

    /// <summary>
    /// Maps each transform channel to the property path used by AnimationClip.SetCurve; any other
    /// value throws.
    /// </summary>
    public static string GetPropertyName(TransformAnimationProperty transformAnimationProperty)
    {
      switch (transformAnimationProperty)
      {
        case TransformAnimationProperty.PositionX:
          return "localPosition.x";
        case TransformAnimationProperty.PositionY:
          return "localPosition.y";
        case TransformAnimationProperty.PositionZ:
          return "localPosition.z";
        case TransformAnimationProperty.RotationX:
          return "localEuler.x";
        case TransformAnimationProperty.RotationY:
          return "localEuler.y";
        case TransformAnimationProperty.RotationZ:
          return "localEuler.z";
        case TransformAnimationProperty.ScaleX:
          return "localScale.x";
        case TransformAnimationProperty.ScaleY:
          return "localScale.y";
        case TransformAnimationProperty.ScaleZ:
          return "localScale.z";
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Returns whatever the locale's TryGetString left in result and ignores the success flag.
    /// </summary>
    public static DisplayString GetString(AssetInfo assetInfo, string propertyName)
    {
      DisplayString result;
      LazyManager<LocaleManager>.Current.Locale.TryGetString(AssetHandlerHelper.GetKey(assetInfo, propertyName), out result);
      return result;
    }

    /// <summary>
    /// When the key is missing, this returns a DisplayString holding the key itself, and it logs
    /// only for base-pack assets.
    /// </summary>
    public static DisplayString GetStringOrKey(AssetInfo assetInfo, string propertyName)
    {
      string key = AssetHandlerHelper.GetKey(assetInfo, propertyName);
      DisplayString result;
      if (LazyManager<LocaleManager>.Current.Locale.TryGetString(key, out result))
        return result;
      AssetHandlerHelper.LogMissingKey(assetInfo, key + " missing");
      return new DisplayString(key);
    }

    /// <summary>
    /// The data, building and shared data are returned through the out parameters, and the full
    /// livery set is imported.
    /// </summary>
    public static void ImportBuilding<TSurrogate, TBuilding, TSharedData>(
      AssetInfo assetInfo,
      out TSurrogate surrogate,
      out TBuilding building,
      out TSharedData sharedData)
      where TSurrogate : BuildingAssetSurrogate
      where TBuilding : Building
      where TSharedData : BuildingSharedData
    {
      surrogate = AssetHandler.LoadData<TSurrogate>(assetInfo);
      GameObject gameObject = AssetHandlerHelper.CreateBuildingGameObject(assetInfo);
      building = gameObject.AddComponent<TBuilding>();
      TSharedData boxedSharedData;
      sharedData = boxedSharedData = AssetHandlerHelper.CreateBuildingSharedData<TSharedData>(assetInfo, surrogate, surrogate.Size);
      // Disabling the component before setup and re-enabling it afterwards makes Unity run
      // OnDisable and then OnEnable again once SharedData, Size, liveries and the "default" livery
      // name are in place.
      building.enabled = false;
      building.SharedData = boxedSharedData;
      building.Size = surrogate.Size;
      // Passes the building's display name as the fallback for liveries that have no localized
      // name.
      AssetHandlerHelper.ImportBuildingLiveries(gameObject.transform, assetInfo, surrogate, sharedData.DisplayName, sharedData.Liveries);
      building.LiveryName = "default";
      building.enabled = true;
    }

    /// <summary>
    /// Differs from ImportBuilding in three ways: it prices as a 1x1x1 size (default 650 before the
    /// multiplier), imports no liveries and does not toggle enabled.
    /// </summary>
    public static void ImportPrimitiveBuilding<TSurrogate, TBuilding, TSharedData>(
      AssetInfo assetInfo,
      out TSurrogate surrogate,
      out TBuilding building,
      out TSharedData sharedData)
      where TSurrogate : PrimitiveBuildingAssetSurrogate
      where TBuilding : Building
      where TSharedData : BuildingSharedData
    {
      surrogate = AssetHandler.LoadData<TSurrogate>(assetInfo);
      GameObject gameObject = AssetHandlerHelper.CreateBuildingGameObject(assetInfo);
      building = gameObject.AddComponent<TBuilding>();
      TSharedData boxedSharedData;
      sharedData = boxedSharedData = AssetHandlerHelper.CreateBuildingSharedData<TSharedData>(assetInfo, surrogate, Xyz.One);
      building.SharedData = boxedSharedData;
    }

    public static T Instantiate<T>(T prefab, string name) where T : UnityEngine.Object
    {
      // The copy goes under AssetsParent and is renamed, replacing the "(Clone)" suffix Unity
      // would otherwise add.
      T obj = UnityEngine.Object.Instantiate<T>(prefab, Manager<AssetLibrary>.Current.AssetsParent);
      obj.name = name;
      return obj;
    }

    public static TBuildingRecipe RegisterBuildingRecipe<TBuildingRecipe>(Building building, string researchUri, bool hidden) where TBuildingRecipe : BuildingRecipe, new()
    {
      TBuildingRecipe instance = new TBuildingRecipe()
      {
        Building = building,
        Hidden = hidden
      };
      // A null researchUri leaves the recipe without a Research.
      if (researchUri != null)
        instance.Research = Manager<AssetLibrary>.Current.Get<Research>(researchUri);
      LazyManager<BuildingRecipeManager>.Current.Register(instance);
      return instance;
    }

    /// <summary>
    /// The recipe is registered first and gets its Conveyors afterwards; the manager holds the same
    /// instance, so it sees the array too. A null conveyors argument makes Select throw.
    /// </summary>
    public static TConveyorOperatorRecipe RegisterConveyorBuildingRecipe<TConveyorOperatorRecipe>(Building building, string researchUri, bool hidden, ConveyorOperatorConveyorInfoSurrogate[] conveyors) where TConveyorOperatorRecipe : ConveyorOperatorRecipe, new()
    {
      TConveyorOperatorRecipe buildingRecipe = AssetHandlerHelper.RegisterBuildingRecipe<TConveyorOperatorRecipe>(building, researchUri, hidden);
      // Each conveyor's Uri is resolved to an asset id, and a conveyor with Handle set is Mutable
      // while the others are Immutable.
      buildingRecipe.Conveyors = ((IEnumerable<ConveyorOperatorConveyorInfoSurrogate>) conveyors).Select<ConveyorOperatorConveyorInfoSurrogate, ConveyorOperatorConveyor>((Func<ConveyorOperatorConveyorInfoSurrogate, ConveyorOperatorConveyor>) (x => new ConveyorOperatorConveyor()
      {
        AssetId = Manager<AssetLibrary>.Current.GetAssetId(x.Uri),
        ConveyorType = x.ConveyorType,
        IsFlipped = x.IsFlipped,
        Position = x.Position,
        Rotation = x.Rotation,
        RebuildMode = x.Handle ? RebuildMode.Mutable : RebuildMode.Immutable,
        SpawnConnection = x.SpawnConnection
      })).ToArray<ConveyorOperatorConveyor>();
      return buildingRecipe;
    }

    public static bool TryGetString(AssetInfo assetInfo, string propertyName, out DisplayString result)
    {
      return LazyManager<LocaleManager>.Current.Locale.TryGetString(AssetHandlerHelper.GetKey(assetInfo, propertyName), out result);
    }

    /// <summary>
    /// The base object for a building: an empty mesh filter, a renderer using the shared palette
    /// material and a convex mesh collider.
    /// </summary>
    private static GameObject CreateBuildingGameObject(AssetInfo assetInfo)
    {
      GameObject gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri);
      gameObject.AddComponent<MeshFilter>();
      ((Renderer) gameObject.AddComponent<MeshRenderer>()).sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;
      gameObject.AddComponent<MeshCollider>().convex = true;
      return gameObject;
    }

    private static double GetDefaultBasePrice(Xyz size)
    {
      // The volume is an int clamped to at least 1, so a size with a zero or negative product
      // still costs 650; a size of 2x3x1 gives 6 * 650 = 3900.
      return Mathf.Max(size.X * size.Z * size.Y, 1) * 650.0;
    }

    private static double GetDefaultBaseRunningCosts(double basePrice)
    {
      // Takes 10 percent of the price and passes it through CeilTo(1.0); for a price of 3900 that
      // is about 390.
      return ((double) basePrice * 0.1f).CeilTo(1.0);
    }

    private static void ImportBuildingLiveries(Transform transform, AssetInfo assetInfo, BuildingAssetSurrogate surrogate, DisplayString displayName, BuildingLiveryCollection result)
    {
      // displayName is reassigned and never reset, so a livery without its own
      // "<livery>:DisplayName" string uses the last name found in earlier iterations, or the
      // building's name.
      foreach (KeyValuePair<string, BuildingAssetSurrogate.LiveryInfo> liveryPair in surrogate.Liveries)
      {
        DisplayString result1;
        if (AssetHandlerHelper.TryGetString(assetInfo, liveryPair.Key + ":DisplayName", out result1))
          displayName = result1;
        AssetHandlerHelper.ImportBuildingLiveries(transform, liveryPair.Key, displayName, liveryPair.Value, result);
      }
    }

    private static void ImportBuildingLiveries(Transform transform, string name, DisplayString displayName, BuildingAssetSurrogate.LiveryInfo liveryInfo, BuildingLiveryCollection result)
    {
      // Each livery always gets a "default" biome variant with no inherited mesh. Biome variants
      // then inherit this livery's MeshUri and MeshVariant.
      AssetHandlerHelper.ImportBuildingLiveries(transform, name, displayName, "default", liveryInfo, null, null, result);
      if (liveryInfo.BiomeLiveries == null)
        return;
      foreach (KeyValuePair<string, BuildingAssetSurrogate.DayLiveryInfo> biomeLivery in liveryInfo.BiomeLiveries)
        AssetHandlerHelper.ImportBuildingLiveries(transform, name, displayName, biomeLivery.Key, biomeLivery.Value, liveryInfo.MeshUri, liveryInfo.MeshVariant, result);
    }

    private static void ImportBuildingLiveries(Transform transform, string name, DisplayString displayName, string biome, BuildingAssetSurrogate.DayLiveryInfo liveryInfo, string meshUri, string meshVariant, BuildingLiveryCollection result)
    {
      // The day variant always uses index 0. Night variants are indexed by their array position
      // and fall back to the inherited mesh values when they have none of their own.
      AssetHandlerHelper.ImportBuildingLiveries(transform, name, displayName, biome, TimeOfDay.Day, 0, liveryInfo, meshUri, meshVariant, result);
      if (liveryInfo.NightLiveries == null)
        return;
      for (int index = 0; index < liveryInfo.NightLiveries.Length; ++index)
        AssetHandlerHelper.ImportBuildingLiveries(transform, name, displayName, biome, TimeOfDay.Night, index, liveryInfo.NightLiveries[index], liveryInfo.MeshUri ?? meshUri, liveryInfo.MeshVariant ?? meshVariant, result);
    }

    private static void ImportBuildingLiveries(
      Transform transform,
      string name,
      DisplayString displayName,
      string biome,
      TimeOfDay timeOfDay,
      int index,
      BuildingAssetSurrogate.NightLiveryInfo liveryInfo,
      string meshUri,
      string meshVariant,
      BuildingLiveryCollection result)
    {
      // Mesh fallback order: the variant's own Uri, then the inherited one, and likewise for the
      // variant name, ending at "default". For example, with no values anywhere except an
      // inherited "pack/house.obj", the path is "pack/house.obj#default".
      string meshPath = (liveryInfo.MeshUri ?? meshUri) + "#" + (liveryInfo.MeshVariant ?? meshVariant ?? "default");
      BuildingLivery buildingLivery = BuildingLivery.Create(result, name, displayName, biome, timeOfDay, index, LazyManager<MeshVariantManager>.Current.Get(meshPath));
      // Only the mesh livery is created when Lights is null. A non-null array, even an empty one,
      // creates the lights holder and sets HasLights.
      if (liveryInfo.Lights == null)
        return;
      // Each livery's lights sit under "Lights/<livery name>" and start inactive.
      GameObject child = transform.GetOrAddChild("Lights").transform.AddChild(buildingLivery.name);
      child.SetActive(false);
      for (int index1 = 0; index1 < liveryInfo.Lights.Length; ++index1)
      {
        BuildingAssetSurrogate.LightInfo lightInfo = liveryInfo.Lights[index1];
        // Any light type other than Spot or Point aborts the import with an exception.
        if (lightInfo.Type != LightType.Spot && lightInfo.Type != LightType.Point)
          throw new ArgumentException("Only Point and Spot light types are supported.");
        Light light = child.transform.AddChild("Light").AddComponent<Light>();
        Transform transform1 = light.transform;
        transform1.localPosition = lightInfo.Position;
        transform1.localRotation = Quaternion.Euler(lightInfo.Rotation);
        light.type = lightInfo.Type;
        light.color = (Color) lightInfo.Color;
        light.intensity = lightInfo.Intensity;
        light.range = lightInfo.Range;
        light.spotAngle = lightInfo.SpotAngle;
      }
      // Day liveries with lights are still imported; this only logs a warning.
      if (timeOfDay == TimeOfDay.Day)
        Debug.LogWarning((object) ("Building has lights for day livery!\nBuilding uri: " + transform.name + "\nLivery name: " + buildingLivery.name + "\nMesh uri: " + liveryInfo.MeshUri + "#" + liveryInfo.MeshVariant));
      result.HasLights = true;
    }

    private static void LogMissingKey(AssetInfo assetInfo, string message)
    {
      // Missing-key messages are logged only for assets from the base pack.
      if (!(assetInfo.Pack is BasePack))
        return;
      Debug.Log(message);
    }
  }
}

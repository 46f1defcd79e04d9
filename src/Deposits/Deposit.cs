/*
 * Models one ore deposit: an area around a world position whose ore count is mined down from a
 * capacity scaled by size, recipe and region tier. A new deposit takes an id from DepositManager
 * and registers itself. It then gives nearby solid voxels a tint weight, places random decorations
 * and paints the tint; a loaded deposit restores the same fields in the order Write saved them.
 * Setting Region keeps the region's registration and the map indicator in step. OnUpdate, driven
 * by DepositManager, repaints the tint when the fill level crosses a 5% step and sends a depletion
 * notification when the richness band changes, removing the deposit once empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Deposits;

public class Deposit
{
    /// <summary>
    /// Tint weight per voxel: the recipe tint alpha times the distance falloff times the noise ore
    /// amount, built once in Initialize and saved with the deposit; SetTint scales it by how full
    /// the deposit is.
    /// </summary>
    private readonly Dictionary<Xyz, float> _positionToIntensity = new Dictionary<Xyz, float>();
    private float _count;
    private DepositRecipe _recipe;
    private Region _region;
    private Richness _richness;
    private Xyz _surfacePosition;
    /// <summary>
    /// Unscaled time of the last surface lookup, used by GetSurfacePosition as a one-second cache.
    /// </summary>
    private float _surfacePositionTime;
    /// <summary>
    /// Fill level in twentieths that was last painted; see GetTintState.
    /// </summary>
    private int _tintState;

    /// <summary>
    /// Order matters here: Size comes before Radius and Capacity, Capacity before Count (the setter
    /// clamps to it), and the id before Register, which rejects ids of 0 or less.
    /// </summary>
    public Deposit(DepositRecipe recipe, Region region, Xyz position, float size)
        : this()
    {
        Id = Manager<DepositManager>.Current.GenerateId();
        _recipe = recipe;
        Region = region;
        Position = position;
        Size = size;
        // Example: RadiusMultiplier 1.5 and Size 2 give RoundToInt(10 × 1.5 × 2) = 30.
        Radius = Mathf.RoundToInt(10.0f * (float) recipe.RadiusMultiplier * Size);
        // The base amount 196602 is scaled by the recipe, the world setting and the size, then
        // passed to Helper.LevelToValue with 1.35 and the region tier; the result is truncated to
        // an int.
        Capacity = (int) Helper.LevelToValue(196602.0f * (float) recipe.CapacityMultiplier * WorldSettings.Current.DepositCapacityMultiplier * Size, 1.350000023841858, region.Tier, 0.0);
        // Starts full; this goes through the clamping setter, so it refreshes the indicator
        // created when Region was set.
        Count = Capacity;
        Manager<DepositManager>.Current.Register(this);
        Initialize();
        // Forced so the first paint happens even if the stored state already equals the computed
        // one.
        InvalidateTintState(true);
    }

    private Deposit()
    {
        // Shared by both public constructors, so every deposit has a hidden selection on the
        // manager's material before anything else runs.
        Selection = new SimpleSurfaceSelection(Manager<DepositManager>.Current.SelectionMaterial)
        {
            Visible = false
        };
    }

    /// <summary>
    /// Load path: Read does not assign Region, so the deposit has no indicator until Region is set.
    /// </summary>
    public Deposit(StateBinaryReader reader)
        : this()
    {
        Read(reader);
    }

    public float Capacity { get; private set; }

    public float Count
    {
        get => _count;
        set
        {
            // Clamped to 0..Capacity, so Capacity must be set first; for example, setting 500 with
            // a Capacity of 300 stores 300.
            _count = Mathf.Clamp(value, 0.0f, Capacity);
            Indicator?.MarkContentDirty();
        }
    }

    public DisplayString DisplayName => _recipe.DisplayName;

    public int Id { get; set; }

    public DepositIndicator Indicator { get; private set; }

    public Item Item => _recipe.Item;

    public Xyz Position { get; private set; }

    public int Radius { get; private set; }

    public Region Region
    {
        get => _region;
        set
        {
            // Leaving the old region also drops its indicator, so only a deposit with a region has
            // one; assigning null, as Remove does, only detaches.
            if (_region != null)
            {
                _region.UnregisterDeposit(this);
                Indicator.Remove();
                Indicator = null;
            }

            _region = value;
            if (_region == null)
                return;
            _region.RegisterDeposit(this);
            Indicator = DepositIndicator.For(this);
        }
    }

    public SimpleSurfaceSelection Selection { get; private set; }

    public float Size { get; private set; }

    public bool CloseEnough(Vector3 position)
    {
        // Horizontal test only: the X/Z distance from the center of the deposit's block to the
        // point, inclusive of Radius. With Position (10, y, 10) and Radius 5, the point (15.5,
        // any, 10.5) is exactly 5 away and counts.
        return (double) Vector2.Distance(new Vector2((float) Position.X + 0.5f, (float) Position.Z + 0.5f), new Vector2(position.x, position.z)) <= (double) Radius;
    }

    public Xyz GetSurfacePosition()
    {
        // Queries the world surface at most about once per second of unscaled time; frequent
        // callers such as the indicator's GetWorldPosition get the cached value.
        if ((double) Time.unscaledTime > _surfacePositionTime + 1.0)
        {
            _surfacePosition = Manager<WorldManager>.Current.GetSurface(Position);
            _surfacePositionTime = Time.unscaledTime;
        }

        return _surfacePosition;
    }

    public float Mine(float amount)
    {
        // Negative amounts are rejected; with DepositsNeverDeplete the full request is returned
        // and Count is untouched. Otherwise the result is capped by what is left: asking for 10
        // with 4 left returns 4 and leaves 0.
        if ((double) amount < 0.0)
            throw new ArgumentOutOfRangeException(nameof (amount));
        if (WorldSettings.Current.DepositsNeverDeplete)
            return amount;
        float mined = Mathf.Min(amount, Count);
        Count -= mined;
        return mined;
    }

    public void OnRegionStateChanged()
    {
        Indicator?.MarkContentDirty();
    }

    public void OnUpdate()
    {
        // Throttled through TimeManager to once per 5 seconds of world time.
        if (!LazyManager<TimeManager>.Current.OncePerWorldTime(5.0))
            return;
        InvalidateTintState();
        InvalidateRichness();
    }

    /// <summary>
    /// Field order must match Read exactly; Region is not saved.
    /// </summary>
    protected internal void Write(StateBinaryWriter writer)
    {
        writer.WriteInt(Id);
        writer.WriteAsset(_recipe.AssetId);
        writer.WriteXyz(Position);
        writer.WriteFloat(Size);
        writer.WriteInt(Radius);
        writer.WriteFloat(Capacity);
        writer.WriteFloat(Count);
        writer.WriteInt(_tintState);
        writer.WriteInt((int) _richness);
        writer.WriteInt(_positionToIntensity.Count);
        foreach (KeyValuePair<Xyz, float> keyValuePair in _positionToIntensity)
        {
            writer.WriteXyz(keyValuePair.Key);
            writer.WriteFloat(keyValuePair.Value);
        }

        Selection.Write(writer);
    }

    /// <summary>
    /// Maps a band to the depleted percentage shown in the notification; Quarter reports 75 because
    /// at most a quarter remains.
    /// </summary>
    private int GetNotificationPercent(Richness richness)
    {
        switch (richness)
        {
            case Richness.Normal:
                return 0;
            case Richness.Half:
                return 50;
            case Richness.Quarter:
                return 75;
            case Richness.Empty:
                return 100;
            default:
                throw new InvalidEnumArgumentException();
        }
    }

    private NotificationPriority GetNotificationPriority(Richness richness)
    {
        return richness == Richness.Empty ? NotificationPriority.Critical : NotificationPriority.Warning;
    }

    /// <summary>
    /// Bands are tested from the emptiest up, and a count of 1 or less is Empty even above zero.
    /// With Capacity 1000, a Count of 240 is Quarter, 500 is Half and 501 is Normal.
    /// </summary>
    private Richness GetRichness()
    {
        if (Count <= 1f)
            return Richness.Empty;
        if ((double) Count <= (double) Capacity / 4.0)
            return Richness.Quarter;
        return (double) Count <= (double) Capacity / 2.0 ? Richness.Half : Richness.Normal;
    }

    private int GetTintState()
    {
        // Count 730 of 1000 gives (int)14.6 = 14, so the tint repaints only when the fill level
        // crosses a 5% step.
        return (int) ((double) Count / (double) Capacity * 20.0);
    }

    /// <summary>
    /// Scans a square twice the radius wide on X/Z, from each column's surface down by the same
    /// extent. It keeps non-liquid voxels whose noise-distorted position lies within Radius of
    /// Position and records surface hits as decoration anchors.
    /// </summary>
    private void Initialize()
    {
        List<Xyz> decorationAnchors = new List<Xyz>();
        int extent = Radius * 2;
        for (int offsetX = -extent; offsetX <= extent; ++offsetX)
        {
            for (int offsetZ = -extent; offsetZ <= extent; ++offsetZ)
            {
                for (int offsetY = -extent; offsetY <= 0; ++offsetY)
                {
                    Xz xz = (Xz) Position + new Xz(offsetX, offsetZ);
                    int height = Manager<WorldManager>.Current.GetHeight(xz);
                    Xyz xyz = new Xyz(xz.X, offsetY + height, xz.Z);
                    if (!Manager<WorldManager>.Current.GetVoxel(xyz).IsLiquid)
                    {
                        Vector3 vector3 = new Vector3()
                        {
                            x = WorldSettings.Current.OreDistortionX.GetFloat(xz.X, xz.Z),
                            y = WorldSettings.Current.OreDistortionY.GetFloat(xz.X, xz.Z),
                            z = WorldSettings.Current.OreDistortionZ.GetFloat(xz.X, xz.Z)
                        };
                        Vector3 distorted = (Vector3) xyz + vector3;
                        // Doubling the vertical offset makes the marked region half as tall as it
                        // is wide.
                        distorted.y = Position.Y + (distorted.y - Position.Y) * 2.0f;
                        float distance = Vector3.Distance(distorted, Position) / Radius;
                        if ((double) distance < 1.0)
                        {
                            // Falloff 1 − d³: at d = 0.5 it is 0.875, dropping to 0 at the edge.
                            float falloff = 1f - Mathf.Pow(Mathf.Clamp01(distance), 3f);
                            float oreAmount = Mathf.Clamp01(WorldSettings.Current.OreAmount.GetFloat(xz.X, xz.Z));
                            _positionToIntensity.Add(xyz, _recipe.TintColor.a * falloff * oreAmount);
                            // Only surface voxels become anchors, one block above the ground.
                            if (xyz.Y == height)
                                decorationAnchors.Add(xyz + Xyz.Up);
                        }
                    }
                }
            }
        }

        // Seeded from the world seed and then this deposit's position.
        QuickRandom quickRandom = new QuickRandom(WorldSettings.Current.Seed, 1L);
        quickRandom.SetSeed(Position);
        // Plants are cleared from every anchor even when the recipe has no decorations.
        foreach (Xyz position in decorationAnchors)
            BuildingHelper.RemoveBuildings<Plant>(position);
        if (_recipe.Decorations.Length == 0)
            return;
        foreach (Xyz anchor in decorationAnchors)
        {
            // Each anchor gets a random decoration with chance one half, built only if
            // CanBuildPlant allows its size there.
            if ((double) quickRandom.UnitFloat() < 0.5)
            {
                Building building = _recipe.Decorations.Random(quickRandom);
                if (CanBuildHelper.CanBuildPlant(anchor, building.Size))
                    UnityEngine.Object.Instantiate(building).Build(anchor, BuildStrategy.DefaultWithoutDust);
            }
        }
    }

    /// <summary>
    /// Notifies only when the band changes. Because the starting band is Normal (the enum default),
    /// a fresh full deposit raises nothing, and a loaded one keeps its saved band. Reaching Empty
    /// removes the deposit after the notification.
    /// </summary>
    private void InvalidateRichness()
    {
        Richness richness = GetRichness();
        if (_richness == richness)
            return;
        string title = S.NotificationDepositDepletingTitle.Format(DisplayName);
        int notificationPercent = GetNotificationPercent(richness);
        string message = S.NotificationDepositDepletingMessage.Format(string.Format("{0}%", notificationPercent).Boldify());
        Manager<NotificationManager>.Current.Push(GetNotificationPriority(richness), title, message, new GoToPositionNotificationAction(Position), new FontIcon?());
        if (richness == Richness.Empty)
            Remove();
        _richness = richness;
    }

    private void InvalidateTintState(bool force = false)
    {
        int tintState = GetTintState();
        if (_tintState != tintState | force)
        {
            SetTint();
            _tintState = tintState;
        }
    }

    /// <summary>
    /// Reads in Write's order; Capacity precedes Count so the clamp keeps the saved value.
    /// Register's Dictionary.Add throws if the loaded id is already taken.
    /// </summary>
    private void Read(StateBinaryReader reader)
    {
        Id = reader.ReadInt();
        _recipe = reader.ReadAsset<DepositRecipe>();
        Position = reader.ReadXyz();
        Size = reader.ReadFloat();
        Radius = reader.ReadInt();
        Capacity = reader.ReadFloat();
        Count = reader.ReadFloat();
        _tintState = reader.ReadInt();
        _richness = (Richness) reader.ReadInt();
        int intensityCount = reader.ReadInt();
        for (int index = 0; index < intensityCount; ++index)
        {
            Xyz position = reader.ReadXyz();
            float intensity = reader.ReadFloat();
            _positionToIntensity.Add(position, intensity);
        }

        Selection.Read(reader);
        Manager<DepositManager>.Current.Register(this);
    }

    /// <summary>
    /// Drops the region and indicator through the Region setter and destroys the selection.
    /// Unregistering takes the deposit out of the manager's list, so its OnUpdate is no longer
    /// driven.
    /// </summary>
    private void Remove()
    {
        Manager<DepositManager>.Current.Unregister(this);
        Region = null;
        Selection.Destroy();
        Selection = null;
    }

    /// <summary>
    /// Blends each marked voxel's original color toward the opaque tint by its weight times
    /// (Count/Capacity)^0.33. Half full gives about 0.80, so the tint fades slowly until the
    /// deposit is nearly empty.
    /// </summary>
    private void SetTint()
    {
        if (_positionToIntensity.Count == 0)
            return;
        Selection.Clear();
        float remainingFactor = Mathf.Pow(Count / Capacity, 0.33f);
        Color color = _recipe.TintColor.WithAlpha(1f);
        foreach (KeyValuePair<Xyz, float> keyValuePair in _positionToIntensity)
        {
            Xyz key = keyValuePair.Key;
            float t = keyValuePair.Value * remainingFactor;
            Voxel voxel = Manager<WorldManager>.Current.GetVoxel(key);
            voxel.Color = Color.Lerp(Manager<WorldManager>.Current.GetOriginalColor(key), color, t);
            Manager<WorldManager>.Current.SetVoxel(key, voxel);
            Xz from = key;
            // Surface voxels also get a cover color and a selection cell whose alpha is the blend
            // weight.
            if (key.Y == Manager<WorldManager>.Current.GetHeight(from))
            {
                LazyManager<CoverManager>.Current.SetCover(key, Color.Lerp(Manager<WorldManager>.Current.GetOriginalCoverColor(from), color, t));
                Selection.Select(from, Manager<WorldManager>.Current.Mesher.AffectColor(color, Manager<WorldManager>.Current.Mesher.GetChessDarken(key)).WithAlpha(t));
            }
        }
    }

    /// <summary>
    /// Ordered from fullest to empty; the values are saved as ints, so reordering changes the
    /// meaning of saved data.
    /// </summary>
    private enum Richness
    {
        Normal,
        Half,
        Quarter,
        Empty,
    }
}

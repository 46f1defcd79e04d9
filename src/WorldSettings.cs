/*
 * Holds the settings of one world: a seed string that drives a fixed series of noise generators
 * and terrain constants, difficulty levels that each recompute a multiplier when set, named
 * boolean custom rules, and typed per-mod values. A static Current instance is published through
 * Initialize. Write stores everything in one fixed order, and Read walks the same order. Read
 * checks the stream's schema version to accept older layouts, turning legacy flags into custom
 * rules. The constructor fills in mod defaults last, because a mod value that was never set makes
 * its getter throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Localization;
using QuateRel.Modding;
using QuateRel.Serialization;

namespace QuateRel
{
    /// <summary>
    /// Write always emits the layout that Read follows when the version is at least 6: passenger
    /// and vehicle-wear difficulties, then mod values, then the custom rule array. Read compares
    /// SchemaVersion&lt;WorldSettings&gt; against versions 1 through 6 to skip fields or map them
    /// into rules.
    /// </summary>
    [SchemaVersion(6)]
    public class WorldSettings
    {
        /// <summary>
        /// Keeps the set of enabled rule keys. It also caches the title and description text per
        /// key as loaded from a save, so the text can still be shown when the current locale has no
        /// entry for the key.
        /// </summary>
        public class CustomRuleCollection
        {
            /// <summary>
            /// A rule counts as on only while its key is in _rules, so an unknown key simply reads
            /// as off.
            /// </summary>
            public bool Get([NotNull] string key)
            {
                return _rules.Contains(key);
            }

            /// <summary>
            /// Copies the set so callers cannot change _rules through the result. The order follows
            /// HashSet enumeration, which is not insertion order.
            /// </summary>
            public ImmutableList<string> GetAll()
            {
                return _rules.ToList().ToImmutableList();
            }

            /// <summary>
            /// Looks up key + "_description" in the current locale, so rule "base/x" uses
            /// "base/x_description". Otherwise it falls back to the text cached by Read, which can
            /// itself be null. It returns null when neither source has an entry.
            /// </summary>
            [CanBeNull]
            public string GetDescription([NotNull] string key)
            {
                if (Locale.Current.TryGetString(key + "_description", out DisplayString value))
                {
                    return value;
                }

                if (_cachedDescriptions.TryGetValue(key, out string value2))
                {
                    return value2;
                }

                return null;
            }

            /// <summary>
            /// Uses the rule key itself as the locale key, then falls back to the cached title.
            /// With neither present, the dictionary indexer throws KeyNotFoundException. Write
            /// calls this for every enabled rule, so each one needs either a localized title or a
            /// cached title.
            /// </summary>
            [NotNull]
            public string GetTitle([NotNull] string key)
            {
                if (Locale.Current.TryGetString(key, out DisplayString value))
                {
                    return value;
                }

                return _cachedTitles[key];
            }

            public void Set([NotNull] string key, bool value)
            {
                // The explicit check makes a null key fail here with an ArgumentNullException
                // naming key, before _rules.Toggle is reached.
                if (key == null)
                {
                    throw new ArgumentNullException(nameof(key));
                }

                _rules.Toggle(key, value);
            }

            /// <summary>
            /// Each array entry holds three fields in this order: key, title, and nullable
            /// description. Dictionary.Add throws on a key that is already cached, so this expects
            /// no cached text yet for keys in the stream.
            /// </summary>
            internal void Read(StateBinaryReader reader)
            {
                reader.ReadArray(delegate(StateBinaryReader r)
                {
                    string text = r.ReadString();
                    _rules.Add(text);
                    _cachedTitles.Add(text, r.ReadString());
                    _cachedDescriptions.Add(text, r.ReadNullableString());
                });
            }

            /// <summary>
            /// Stores the title and description as resolved at save time, locale first. A later
            /// load can then show them through the caches even if the locale lacks the keys.
            /// </summary>
            internal void Write(StateBinaryWriter writer)
            {
                writer.WriteArray(_rules.ToList(), delegate(StateBinaryWriter w, string x)
                {
                    w.WriteString(x);
                    w.WriteString(GetTitle(x));
                    w.WriteNullableString(GetDescription(x));
                });
            }

            /// <summary>
            /// Values may be null, because Read stores nullable descriptions.
            /// </summary>
            private readonly Dictionary<string, string> _cachedDescriptions = new Dictionary<string, string>();

            private readonly Dictionary<string, string> _cachedTitles = new Dictionary<string, string>();

            /// <summary>
            /// Keys of the rules that are currently on. Get, GetAll and Write all read from this
            /// set.
            /// </summary>
            private readonly HashSet<string> _rules = new HashSet<string>();
        }

        /// <summary>
        /// Stores per-mod values of one type, keyed by the mod class's full type name plus the key.
        /// Two mods can therefore use the same key without clashing; for mod type A.B and key
        /// "speed", the full key is ("A.B", "speed").
        /// </summary>
        private class ValueCollection<T>
        {
            /// <summary>
            /// Throws rather than returning default(T), so a value the mod never set is reported
            /// instead of silently read as zero or false.
            /// </summary>
            public T Get<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
            {
                (string, string) fullKey = GetFullKey<TSettingsMod>(key);
                ThrowIfNotSet(fullKey);
                return _values[fullKey];
            }

            /// <summary>
            /// Entries are assigned through the indexer, so a duplicate in the stream overwrites
            /// instead of throwing. Keys absent from the stream keep whatever value they already
            /// had, such as defaults from the constructor.
            /// </summary>
            public void Read(StateBinaryReader reader, Func<StateBinaryReader, T> read)
            {
                int num = reader.ReadInt();
                for (int i = 0; i < num; i++)
                {
                    // C# evaluates the indexer's tuple arguments left to right before the
                    // right-hand side. That reads type name, key, then value, which matches the
                    // order Write uses.
                    _values[(reader.ReadString(), reader.ReadString())] = read(reader);
                }
            }

            /// <summary>
            /// Overwrites any earlier value for the same mod type and key, so a mod's defaults can
            /// be replaced later.
            /// </summary>
            public void Set<TSettingsMod>(string key, T value) where TSettingsMod : SettingsMod, new()
            {
                (string, string) key2 = GetFullKey<TSettingsMod>(key);
                _values[key2] = value;
            }

            /// <summary>
            /// Writes the count, then each entry in dictionary enumeration order. Read keys every
            /// entry, so it does not depend on that order.
            /// </summary>
            public void Write(StateBinaryWriter writer, Action<StateBinaryWriter, T> write)
            {
                int count = _values.Count;
                writer.WriteInt(count);
                foreach (KeyValuePair<(string, string), T> value in _values)
                {
                    writer.WriteString(value.Key.Item1);
                    writer.WriteString(value.Key.Item2);
                    write(writer, value.Value);
                }
            }

            /// <summary>
            /// Uses only the type's FullName. The new() constraint is not needed for building the
            /// key.
            /// </summary>
            private (string, string) GetFullKey<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
            {
                return (typeof(TSettingsMod).FullName, key);
            }

            private void ThrowIfNotSet((string, string) fullKey)
            {
                if (!_values.ContainsKey(fullKey))
                {
                    // nameof yields "SettingsMod.SetDefaults()". For mod A.B and key "speed", the
                    // message reads "Value for (A.B, speed) should be set in the
                    // SettingsMod.SetDefaults() implementation."
                    string text = $"{nameof(SettingsMod)}.{nameof(SettingsMod.SetDefaults)}()";
                    throw new InvalidOperationException($"Value for {fullKey} should be set in the {text} implementation.");
                }
            }

            private readonly Dictionary<(string, string), T> _values = new Dictionary<(string, string), T>();
        }

        /// <summary>
        /// Each Difficulty field backs a public property whose setter also recomputes the matching
        /// multiplier.
        /// </summary>
        private Difficulty _demandDifficulty;

        /// <summary>
        /// Backing field of SettlementGrowthDifficulty.
        /// </summary>
        private Difficulty _demandLifetimeDifficulty;

        private Difficulty _depositCapacityDifficulty;

        private Difficulty _incomeDifficulty;

        private Difficulty _inflationDifficulty;

        private Difficulty _lakesDifficulty;

        private Difficulty _loanDifficulty;

        private Difficulty _loanInterestDifficulty;

        private Difficulty _mountainsDifficulty;

        private Difficulty _passengerSpawnRateDifficulty;

        private Difficulty _plantsDifficulty;

        private Difficulty _regionSizeDifficulty;

        private Difficulty _removePriceDifficulty;

        /// <summary>
        /// Backing field of SeedString; setting the property regenerates all seed-derived values.
        /// </summary>
        private string _seedString;

        private Difficulty _startupCapitalDifficulty;

        private Difficulty _vehicleWearDifficulty;

        /// <summary>
        /// One collection per value type that mods can store. ReadValues and WriteValues process
        /// them in a fixed order.
        /// </summary>
        private readonly ValueCollection<bool> _boolValues = new ValueCollection<bool>();

        private readonly ValueCollection<double> _doubleValues = new ValueCollection<double>();

        private readonly ValueCollection<float> _floatValues = new ValueCollection<float>();

        private readonly ValueCollection<int> _intValues = new ValueCollection<int>();

        private readonly ValueCollection<string> _stringValues = new ValueCollection<string>();

        /// <summary>
        /// Difficulties are assigned through their properties, so every multiplier is computed
        /// right away. PassengerSpawnRateDifficulty is not assigned here, so PassengerSpawnRate
        /// stays 0 until PreFilled or Read sets it. SeedString is also left unset, so the noise
        /// properties stay null until it is assigned or Read runs.
        /// </summary>
        public WorldSettings()
        {
            StartupCapitalDifficulty = Difficulty.Normal;
            LoanDifficulty = Difficulty.Normal;
            LoanInterestDifficulty = Difficulty.Normal;
            IncomeDifficulty = Difficulty.Normal;
            DemandDifficulty = Difficulty.Normal;
            SettlementGrowthDifficulty = Difficulty.Normal;
            DepositCapacityDifficulty = Difficulty.Normal;
            RemovePriceDifficulty = Difficulty.Normal;
            InflationDifficulty = Difficulty.Normal;
            VehicleWearDifficulty = Difficulty.Normal;
            RegionSizeDifficulty = Difficulty.Normal;
            MountainsDifficulty = Difficulty.Normal;
            LakesDifficulty = Difficulty.Normal;
            PlantsDifficulty = Difficulty.Normal;
            // Runs after the built-in difficulties are set. Mod values set here are what the typed
            // getters return before anything else overrides them.
            LazyManager<SettingsModManager>.Current.SetDefaults(this);
        }

        [NotNull]
        public CustomRuleCollection CustomRules { get; } = new CustomRuleCollection();

        /// <summary>
        /// Set only by Initialize.
        /// </summary>
        public static WorldSettings Current { get; private set; }

        /// <summary>
        /// Inverted rule: turning around is allowed unless the disabling rule is on.
        /// </summary>
        public bool AllowTurnAround => !CustomRules.Get("base/difficulty_setting_disable_trains_turn_around");

        public bool AllResearchCompleted => CustomRules.Get("base/difficulty_setting_all_research_completed");

        public int BiomeCellSize { get; private set; }

        public PerlinNoise BiomeDistortionX { get; private set; }

        public PerlinNoise BiomeDistortionZ { get; private set; }

        public PerlinNoise BodyTintNoise { get; private set; }

        public Xz CitiesPerRegionRange { get; private set; }

        public int ColdDepth { get; private set; }

        public float ColdThreshold { get; private set; }

        public string CurrencyAssetUri { get; set; }

        /// <summary>
        /// This setter pattern repeats for every difficulty: storing the level also recomputes the
        /// multiplier through GameSettingsHelper, which keeps the two in step.
        /// </summary>
        public Difficulty DemandDifficulty
        {
            get
            {
                return _demandDifficulty;
            }
            set
            {
                _demandDifficulty = value;
                DemandMultiplier = GameSettingsHelper.GetDemandMultiplier(value);
            }
        }

        public float DemandMultiplier { get; private set; }

        public bool DemandsNeverClose => CustomRules.Get("base/difficulty_setting_demands_never_close");

        public Difficulty DepositCapacityDifficulty
        {
            get
            {
                return _depositCapacityDifficulty;
            }
            set
            {
                _depositCapacityDifficulty = value;
                DepositCapacityMultiplier = GameSettingsHelper.GetDepositCapacityMultiplier(value);
            }
        }

        public float DepositCapacityMultiplier { get; private set; }

        public bool DepositsNeverDeplete => CustomRules.Get("base/difficulty_setting_deposits_never_deplete");

        public Xz DepositsPerRegionRange { get; private set; }

        public PerlinNoise Heights { get; private set; }

        public PerlinNoise Humidity { get; private set; }

        public int IceHeight { get; private set; }

        public Difficulty IncomeDifficulty
        {
            get
            {
                return _incomeDifficulty;
            }
            set
            {
                _incomeDifficulty = value;
                IncomeMultiplier = GameSettingsHelper.GetIncomeMultiplier(value);
            }
        }

        public float IncomeMultiplier { get; private set; }

        public bool InfiniteMoney => CustomRules.Get("base/difficulty_setting_infinite_money");

        public Difficulty InflationDifficulty
        {
            get
            {
                return _inflationDifficulty;
            }
            set
            {
                _inflationDifficulty = value;
                InflationMultiplier = GameSettingsHelper.GetInflationMultiplier(value);
            }
        }

        public float InflationMultiplier { get; private set; }

        public int InterpolationPower { get; private set; }

        public Difficulty LakesDifficulty
        {
            get
            {
                return _lakesDifficulty;
            }
            set
            {
                _lakesDifficulty = value;
                LakesMultiplier = GameSettingsHelper.GetLakesMultiplier(value);
            }
        }

        /// <summary>
        /// Unlike most multipliers, this one has a public setter, so it can diverge from
        /// LakesDifficulty. Write stores only the difficulty, and Read recomputes the multiplier
        /// from it.
        /// </summary>
        public float LakesMultiplier { get; set; }

        public int LavaHeight { get; private set; }

        public Difficulty LoanDifficulty
        {
            get
            {
                return _loanDifficulty;
            }
            set
            {
                _loanDifficulty = value;
                LoanMultiplier = GameSettingsHelper.GetLoanMultiplier(value);
            }
        }

        public Difficulty LoanInterestDifficulty
        {
            get
            {
                return _loanInterestDifficulty;
            }
            set
            {
                _loanInterestDifficulty = value;
                LoanInterestMultiplier = GameSettingsHelper.GetLoanInterestMultiplier(value);
            }
        }

        public float LoanInterestMultiplier { get; private set; }

        public float LoanMultiplier { get; private set; }

        public int MaxHeight { get; private set; }

        public Difficulty MountainsDifficulty
        {
            get
            {
                return _mountainsDifficulty;
            }
            set
            {
                _mountainsDifficulty = value;
                MountainsMultiplier = GameSettingsHelper.GetMountainsMultiplier(value);
            }
        }

        /// <summary>
        /// Public setter, so it can diverge from MountainsDifficulty. Only the difficulty is saved.
        /// </summary>
        public float MountainsMultiplier { get; set; }

        public string NamesAssetUri { get; set; }

        public PerlinNoise OreAmount { get; private set; }

        public PerlinNoise OreDistortionX { get; private set; }

        public PerlinNoise OreDistortionY { get; private set; }

        public PerlinNoise OreDistortionZ { get; private set; }

        /// <summary>
        /// Derived from PassengerSpawnRateDifficulty by that property's setter.
        /// </summary>
        public float PassengerSpawnRate { get; private set; }

        public Difficulty PassengerSpawnRateDifficulty
        {
            get
            {
                return _passengerSpawnRateDifficulty;
            }
            set
            {
                _passengerSpawnRateDifficulty = value;
                PassengerSpawnRate = GameSettingsHelper.GetPassengerSpawnRateDifficulty(value);
            }
        }

        public Difficulty PlantsDifficulty
        {
            get
            {
                return _plantsDifficulty;
            }
            set
            {
                _plantsDifficulty = value;
                PlantsMultiplier = GameSettingsHelper.GetPlantsMultiplier(value);
            }
        }

        /// <summary>
        /// Public setter, so it can diverge from PlantsDifficulty. Only the difficulty is saved.
        /// </summary>
        public float PlantsMultiplier { get; set; }

        public PerlinNoise RegionDistortionX { get; private set; }

        public PerlinNoise RegionDistortionZ { get; private set; }

        public int RegionResolution { get; private set; }

        public Difficulty RegionSizeDifficulty
        {
            get
            {
                return _regionSizeDifficulty;
            }
            set
            {
                _regionSizeDifficulty = value;
                RegionSizeMultiplier = GameSettingsHelper.GetRegionSizeMultiplier(value);
            }
        }

        /// <summary>
        /// Public setter, so it can diverge from RegionSizeDifficulty. Only the difficulty is
        /// saved.
        /// </summary>
        public float RegionSizeMultiplier { get; set; }

        public Difficulty RemovePriceDifficulty
        {
            get
            {
                return _removePriceDifficulty;
            }
            set
            {
                _removePriceDifficulty = value;
                RemovePriceMultiplier = GameSettingsHelper.GetRemovePriceMultiplier(value);
            }
        }

        public float RemovePriceMultiplier { get; private set; }

        /// <summary>
        /// Normally the hash that ApplySeedString computes from SeedString. Read then overwrites it
        /// with the stored value.
        /// </summary>
        public int Seed { get; private set; }

        public string SeedString
        {
            get
            {
                return _seedString;
            }
            // Every assignment reruns ApplySeedString, which replaces all noise generators and
            // terrain constants. Anything loaded before the assignment would be lost.
            set
            {
                _seedString = value;
                ApplySeedString();
            }
        }

        /// <summary>
        /// Stores into _demandLifetimeDifficulty, the field whose name differs from this property.
        /// </summary>
        public Difficulty SettlementGrowthDifficulty
        {
            get
            {
                return _demandLifetimeDifficulty;
            }
            set
            {
                _demandLifetimeDifficulty = value;
                SettlementGrowthMultiplier = GameSettingsHelper.GetSettlementGrowthMultiplier(value);
            }
        }

        public float SettlementGrowthMultiplier { get; private set; }

        public bool ShouldResearchLightSignals => CustomRules.Get("base/difficulty_setting_should_research_light_signals");

        public int SnowDepth { get; private set; }

        public PerlinNoise SnowHeight { get; private set; }

        public float SnowThreshold { get; private set; }

        public Difficulty StartupCapitalDifficulty
        {
            get
            {
                return _startupCapitalDifficulty;
            }
            set
            {
                _startupCapitalDifficulty = value;
                StartupCapitalMultiplier = GameSettingsHelper.GetStartupCapitalMultiplier(value);
            }
        }

        public float StartupCapitalMultiplier { get; private set; }

        public float SubregionPadding { get; private set; }

        public int SubregionSize { get; private set; }

        public PerlinNoise Temperature { get; private set; }

        public Difficulty VehicleWearDifficulty
        {
            get
            {
                return _vehicleWearDifficulty;
            }
            set
            {
                _vehicleWearDifficulty = value;
                VehicleWearMultiplier = GameSettingsHelper.GetVehicleWearMultiplier(value);
            }
        }

        public float VehicleWearMultiplier { get; private set; }

        public int WaterHeight { get; private set; }

        /// <summary>
        /// Stores the given instance itself as Current, so later changes to it are visible through
        /// Current.
        /// </summary>
        public static void Initialize(WorldSettings gameSettings)
        {
            Current = gameSettings;
        }

        /// <summary>
        /// The object initializer runs after the constructor, so these values replace the Normal
        /// defaults. The SeedString assignment generates all noise before the difficulties are
        /// applied.
        /// </summary>
        public static WorldSettings PreFilled()
        {
            // Ten characters from a 36-symbol alphabet give a fresh seed string for each new
            // world.
            string seedString = StringHelper.GetRandomString("abcdefghijklmnopqrstuvwxyz0123456789", 10);
            return new WorldSettings
            {
                SeedString = seedString,
                StartupCapitalDifficulty = (Difficulty)Manager<Settings>.Current.StartupCapitalDifficulty,
                LoanDifficulty = (Difficulty)Manager<Settings>.Current.LoanDifficulty,
                LoanInterestDifficulty = (Difficulty)Manager<Settings>.Current.LoanInterestDifficulty,
                IncomeDifficulty = (Difficulty)Manager<Settings>.Current.IncomeDifficulty,
                DemandDifficulty = (Difficulty)Manager<Settings>.Current.DemandDifficulty,
                SettlementGrowthDifficulty = (Difficulty)Manager<Settings>.Current.SettlementGrowthDifficulty,
                PassengerSpawnRateDifficulty = (Difficulty)Manager<Settings>.Current.PassengerSpawnRateDifficulty,
                DepositCapacityDifficulty = (Difficulty)Manager<Settings>.Current.DepositCapacityDifficulty,
                RemovePriceDifficulty = (Difficulty)Manager<Settings>.Current.RemovePriceDifficulty,
                InflationDifficulty = (Difficulty)Manager<Settings>.Current.InflationDifficulty,
                VehicleWearDifficulty = (Difficulty)Manager<Settings>.Current.VehicleWearDifficulty,
                RegionSizeDifficulty = (Difficulty)Manager<Settings>.Current.RegionSizeDifficulty,
                MountainsDifficulty = (Difficulty)Manager<Settings>.Current.MountainsDifficulty,
                LakesDifficulty = (Difficulty)Manager<Settings>.Current.LakesDifficulty,
                PlantsDifficulty = (Difficulty)Manager<Settings>.Current.PlantsDifficulty,
                NamesAssetUri = GetPreFilledNamesAssetUri(),
                CurrencyAssetUri = GetPreFilledCurrencyAssetUri()
            };
        }

        /// <summary>
        /// Seeds QuickRandom from the string's hash, so the same string always yields the same
        /// generators. Each generator draws two RangeShort values in the order written here.
        /// Inserting, removing or reordering a block therefore changes the seeds of every later
        /// generator for the same seed string.
        /// </summary>
        public void ApplySeedString()
        {
            Seed = SeedString.GetStableHashCode();
            QuickRandom quickRandom = new QuickRandom(Seed);
            // Scale and output range shared by the three ore distortion generators below.
            int num = 5;
            Vector2 vector = new Vector2(-2f, 2f);
            Temperature = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 500f
            };
            Humidity = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 500f
            };
            Heights = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 300f,
                OutputRange = new Vector2(-3f, 10f)
            };
            // These constants and the other plain assignments draw no random numbers, so changing
            // them does not shift any generator's seeds.
            WaterHeight = 0;
            MaxHeight = 31;
            IceHeight = 15;
            LavaHeight = -32;
            BiomeCellSize = 100;
            BiomeDistortionX = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 12f,
                OutputRange = new Vector2(-8f, 8f)
            };
            BiomeDistortionZ = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 12f,
                OutputRange = new Vector2(-8f, 8f)
            };
            InterpolationPower = 2;
            SnowHeight = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 8f,
                OutputRange = new Vector2(20f, 25f)
            };
            ColdDepth = 14;
            ColdThreshold = 0f;
            SnowDepth = 6;
            SnowThreshold = 0.3f;
            // Drawn before the ore distortion generators, although Write and Read store the
            // distortions first. Generation order and serialized order are independent of each
            // other.
            OreAmount = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 2f,
                OutputRange = new Vector2(0.5f, 2f),
                OutputMode = NoiseOutputMode.PowerInOut,
                Power = 2
            };
            OreDistortionX = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = num,
                OutputRange = vector
            };
            OreDistortionY = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = num,
                OutputRange = vector
            };
            OreDistortionZ = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = num,
                OutputRange = vector
            };
            RegionDistortionX = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 15f,
                OutputRange = new Vector2(-10f, 10f)
            };
            RegionDistortionZ = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 15f,
                OutputRange = new Vector2(-10f, 10f)
            };
            SubregionPadding = 0.3f;
            SubregionSize = 100;
            RegionResolution = 2;
            // DepositsPerRegionRange is not serialized. After a load, it holds the value set here,
            // because Read assigns SeedString and so reruns this method.
            CitiesPerRegionRange = new Xz(1, 1);
            DepositsPerRegionRange = new Xz(1, 1);
            // Drawn last, so it is the only generator unaffected by changes made after it.
            BodyTintNoise = new PerlinNoise
            {
                SeedX = quickRandom.RangeShort(),
                SeedZ = quickRandom.RangeShort(),
                Scale = 30f,
                OutputRange = new Vector2(-0.3f, 0.3f)
            };
        }

        /// <summary>
        /// Each typed getter forwards to the collection for its type, keyed by the mod class. It
        /// throws InvalidOperationException if the value was never set.
        /// </summary>
        public bool GetBool<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
        {
            return _boolValues.Get<TSettingsMod>(key);
        }

        public double GetDouble<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
        {
            return _doubleValues.Get<TSettingsMod>(key);
        }

        public float GetFloat<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
        {
            return _floatValues.Get<TSettingsMod>(key);
        }

        public int GetInt<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
        {
            return _intValues.Get<TSettingsMod>(key);
        }

        /// <summary>
        /// String values may be null, since they are stored as nullable strings.
        /// </summary>
        public string GetString<TSettingsMod>(string key) where TSettingsMod : SettingsMod, new()
        {
            return _stringValues.Get<TSettingsMod>(key);
        }

        /// <summary>
        /// Each typed setter stores or overwrites the value under the mod class and key. Values are
        /// saved by Write through WriteValues.
        /// </summary>
        public void SetBool<TSettingsMod>(string key, bool value) where TSettingsMod : SettingsMod, new()
        {
            _boolValues.Set<TSettingsMod>(key, value);
        }

        public void SetDouble<TSettingsMod>(string key, double value) where TSettingsMod : SettingsMod, new()
        {
            _doubleValues.Set<TSettingsMod>(key, value);
        }

        public void SetFloat<TSettingsMod>(string key, float value) where TSettingsMod : SettingsMod, new()
        {
            _floatValues.Set<TSettingsMod>(key, value);
        }

        public void SetInt<TSettingsMod>(string key, int value) where TSettingsMod : SettingsMod, new()
        {
            _intValues.Set<TSettingsMod>(key, value);
        }

        public void SetString<TSettingsMod>(string key, string value) where TSettingsMod : SettingsMod, new()
        {
            _stringValues.Set<TSettingsMod>(key, value);
        }

        /// <summary>
        /// Reads fields in the same order Write writes them, with version checks wherever the
        /// layout changed. SeedString must come first: its setter regenerates every noise, and the
        /// stored values read below then overwrite those regenerated ones.
        /// </summary>
        internal void Read(StateBinaryReader reader)
        {
            SeedString = reader.ReadString();
            // Replaces the hash computed by the SeedString setter with the stored seed.
            Seed = reader.ReadInt();
            if (SchemaVersion<WorldSettings>.OlderThan(5))
            {
                // Streams older than version 5 stored an allow-turn-around bool here. A stored
                // true becomes the disabling rule set to false.
                CustomRules.Set("base/difficulty_setting_disable_trains_turn_around", !reader.ReadBool());
            }

            Temperature = reader.ReadPerlinNoise();
            Humidity = reader.ReadPerlinNoise();
            Heights = reader.ReadPerlinNoise();
            WaterHeight = reader.ReadInt();
            MaxHeight = reader.ReadInt();
            IceHeight = reader.ReadInt();
            LavaHeight = reader.ReadInt();
            BiomeCellSize = reader.ReadInt();
            BiomeDistortionX = reader.ReadPerlinNoise();
            BiomeDistortionZ = reader.ReadPerlinNoise();
            InterpolationPower = reader.ReadInt();
            SnowHeight = reader.ReadPerlinNoise();
            ColdDepth = reader.ReadInt();
            ColdThreshold = reader.ReadFloat();
            SnowDepth = reader.ReadInt();
            SnowThreshold = reader.ReadFloat();
            OreDistortionX = reader.ReadPerlinNoise();
            OreDistortionY = reader.ReadPerlinNoise();
            OreDistortionZ = reader.ReadPerlinNoise();
            OreAmount = reader.ReadPerlinNoise();
            RegionDistortionX = reader.ReadPerlinNoise();
            RegionDistortionZ = reader.ReadPerlinNoise();
            SubregionPadding = reader.ReadFloat();
            SubregionSize = reader.ReadInt();
            RegionResolution = reader.ReadInt();
            CitiesPerRegionRange = reader.ReadXz();
            BodyTintNoise = reader.ReadPerlinNoise();
            NamesAssetUri = reader.ReadString();
            CurrencyAssetUri = reader.ReadString();
            if (SchemaVersion<WorldSettings>.OlderThan(4))
            {
                // Streams older than version 4 stored a byte here. Only the value 1 turns the rule
                // on, and any other value turns it off.
                CustomRules.Set("base/difficulty_setting_all_research_completed", reader.ReadByte() == 1);
            }

            StartupCapitalDifficulty = (Difficulty)reader.ReadInt();
            LoanDifficulty = (Difficulty)reader.ReadInt();
            LoanInterestDifficulty = (Difficulty)reader.ReadInt();
            IncomeDifficulty = (Difficulty)reader.ReadInt();
            DemandDifficulty = (Difficulty)reader.ReadInt();
            SettlementGrowthDifficulty = (Difficulty)reader.ReadInt();
            DepositCapacityDifficulty = (Difficulty)reader.ReadInt();
            RemovePriceDifficulty = (Difficulty)reader.ReadInt();
            InflationDifficulty = (Difficulty)reader.ReadInt();
            RegionSizeDifficulty = (Difficulty)reader.ReadInt();
            MountainsDifficulty = (Difficulty)reader.ReadInt();
            LakesDifficulty = (Difficulty)reader.ReadInt();
            PlantsDifficulty = (Difficulty)reader.ReadInt();
            // Version 0 streams lack this field, so integer 2 is used instead. Since every
            // assignment passes through the setter, PassengerSpawnRate is computed in both cases.
            PassengerSpawnRateDifficulty = (Difficulty)(SchemaVersion<WorldSettings>.AtLeast(1) ? reader.ReadInt() : 2);
            // Streams older than version 6 lack vehicle wear, and the integer 2 replaces the
            // constructor's Normal.
            VehicleWearDifficulty = (Difficulty)(SchemaVersion<WorldSettings>.AtLeast(6) ? reader.ReadInt() : 2);
            // Legacy rule fields sit between the difficulties and the mod values. Version 1 has
            // one int, where 1 means on. Versions 2 and 3 add a second int that is read and
            // dropped only to keep the stream aligned. Version 4 has four bools in this order.
            // Other versions read nothing here.
            switch (SchemaVersion<WorldSettings>.Get())
            {
                case 1:
                    CustomRules.Set("base/difficulty_setting_should_research_light_signals", reader.ReadInt() == 1);
                    break;
                case 2:
                case 3:
                    CustomRules.Set("base/difficulty_setting_should_research_light_signals", reader.ReadInt() == 1);
                    reader.ReadInt();
                    break;
                case 4:
                    CustomRules.Set("base/difficulty_setting_deposits_never_deplete", reader.ReadBool());
                    CustomRules.Set("base/difficulty_setting_infinite_money", reader.ReadBool());
                    CustomRules.Set("base/difficulty_setting_all_research_completed", reader.ReadBool());
                    CustomRules.Set("base/difficulty_setting_should_research_light_signals", reader.ReadBool());
                    break;
            }

            // Mod values exist from version 3. Older streams keep the defaults set by the
            // constructor through SetDefaults.
            if (SchemaVersion<WorldSettings>.AtLeast(3))
            {
                ReadValues(reader);
            }

            // From version 5 the rules come as their own array. Before that, only the legacy
            // fields above set them.
            if (SchemaVersion<WorldSettings>.AtLeast(5))
            {
                CustomRules.Read(reader);
            }
        }

        /// <summary>
        /// Always writes the full current layout, which Read accepts at version 6 and above. A new
        /// field must go at the same position in both methods, with a version check in Read.
        /// Multipliers are not written, because Read recomputes them from the difficulties.
        /// </summary>
        internal void Write(StateBinaryWriter writer)
        {
            writer.WriteString(SeedString);
            // Saved separately from SeedString, because Read restores the stored seed instead of
            // trusting the recomputed hash.
            writer.WriteInt(Seed);
            writer.WritePerlinNoise(Temperature);
            writer.WritePerlinNoise(Humidity);
            writer.WritePerlinNoise(Heights);
            writer.WriteInt(WaterHeight);
            writer.WriteInt(MaxHeight);
            writer.WriteInt(IceHeight);
            writer.WriteInt(LavaHeight);
            writer.WriteInt(BiomeCellSize);
            writer.WritePerlinNoise(BiomeDistortionX);
            writer.WritePerlinNoise(BiomeDistortionZ);
            writer.WriteInt(InterpolationPower);
            writer.WritePerlinNoise(SnowHeight);
            writer.WriteInt(ColdDepth);
            writer.WriteFloat(ColdThreshold);
            writer.WriteInt(SnowDepth);
            writer.WriteFloat(SnowThreshold);
            writer.WritePerlinNoise(OreDistortionX);
            writer.WritePerlinNoise(OreDistortionY);
            writer.WritePerlinNoise(OreDistortionZ);
            writer.WritePerlinNoise(OreAmount);
            writer.WritePerlinNoise(RegionDistortionX);
            writer.WritePerlinNoise(RegionDistortionZ);
            writer.WriteFloat(SubregionPadding);
            writer.WriteInt(SubregionSize);
            writer.WriteInt(RegionResolution);
            writer.WriteXz(CitiesPerRegionRange);
            writer.WritePerlinNoise(BodyTintNoise);
            writer.WriteString(NamesAssetUri);
            writer.WriteString(CurrencyAssetUri);
            writer.WriteInt((int)StartupCapitalDifficulty);
            writer.WriteInt((int)LoanDifficulty);
            writer.WriteInt((int)LoanInterestDifficulty);
            writer.WriteInt((int)IncomeDifficulty);
            writer.WriteInt((int)DemandDifficulty);
            writer.WriteInt((int)SettlementGrowthDifficulty);
            writer.WriteInt((int)DepositCapacityDifficulty);
            writer.WriteInt((int)RemovePriceDifficulty);
            writer.WriteInt((int)InflationDifficulty);
            writer.WriteInt((int)RegionSizeDifficulty);
            writer.WriteInt((int)MountainsDifficulty);
            writer.WriteInt((int)LakesDifficulty);
            writer.WriteInt((int)PlantsDifficulty);
            writer.WriteInt((int)PassengerSpawnRateDifficulty);
            writer.WriteInt((int)VehicleWearDifficulty);
            WriteValues(writer);
            CustomRules.Write(writer);
        }

        /// <summary>
        /// Uses the configured currency asset only when it is non-null and the asset library
        /// resolves it. Otherwise it falls back to the current locale's default currency URI.
        /// </summary>
        private static string GetPreFilledCurrencyAssetUri()
        {
            string value = Manager<Settings>.Current.CurrencyAssetUri.Value;
            if (value != null && Manager<AssetLibrary>.Current.TryGetAssetId(value, out var _))
            {
                return value;
            }

            return LazyManager<LocaleManager>.Current.Locale.DefaultCurrencyUri;
        }

        /// <summary>
        /// Same fallback rule as GetPreFilledCurrencyAssetUri, applied to the names asset.
        /// </summary>
        private static string GetPreFilledNamesAssetUri()
        {
            string value = Manager<Settings>.Current.NamesAssetUri.Value;
            if (value != null && Manager<AssetLibrary>.Current.TryGetAssetId(value, out var _))
            {
                return value;
            }

            return LazyManager<LocaleManager>.Current.Locale.DefaultNamesUri;
        }

        /// <summary>
        /// Order must match WriteValues exactly: bool, float, double, int, string. Each collection
        /// reads its own count first, and strings are nullable.
        /// </summary>
        private void ReadValues(StateBinaryReader reader)
        {
            _boolValues.Read(reader, (StateBinaryReader r) => r.ReadBool());
            _floatValues.Read(reader, (StateBinaryReader r) => r.ReadFloat());
            _doubleValues.Read(reader, (StateBinaryReader r) => r.ReadDouble());
            _intValues.Read(reader, (StateBinaryReader r) => r.ReadInt());
            _stringValues.Read(reader, (StateBinaryReader r) => r.ReadNullableString());
        }

        /// <summary>
        /// Writes the five collections in the order ReadValues expects. Each one writes its count,
        /// then its keyed entries.
        /// </summary>
        private void WriteValues(StateBinaryWriter writer)
        {
            _boolValues.Write(writer, delegate(StateBinaryWriter w, bool x)
            {
                w.WriteBool(x);
            });
            _floatValues.Write(writer, delegate(StateBinaryWriter w, float x)
            {
                w.WriteFloat(x);
            });
            _doubleValues.Write(writer, delegate(StateBinaryWriter w, double x)
            {
                w.WriteDouble(x);
            });
            _intValues.Write(writer, delegate(StateBinaryWriter w, int x)
            {
                w.WriteInt(x);
            });
            _stringValues.Write(writer, delegate(StateBinaryWriter w, string x)
            {
                w.WriteNullableString(x);
            });
        }
    }
}

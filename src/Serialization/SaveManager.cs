/*
 * Writes, lists, loads and deletes save files in a saves directory, pairing each file with
 * metadata that describes the game state. Saving builds metadata from the live game, writes it to
 * a temporary file and then moves that file into place; autosaves rotate through a fixed number of
 * files by reusing the oldest one. Loading spans a scene change: Load stores the pending metadata
 * and switches scene, and LoadInternal then reads that save's file and clears the pending
 * metadata, returning false when nothing is pending. LoadingMetadata and SavingMetadata are static
 * state that other code can read while a load or save is under way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateRel.Analytics;
using QuateRel.AssetManagement;
using QuateRel.Game.UI;
using TimeManager = QuateRel.TimeManager;

namespace QuateRel.Serialization
{
    public static class SaveManager
    {
        /// <summary>
        /// Number of autosave files kept; once this many exist, the oldest one is overwritten.
        /// </summary>
        private const int AutosavesCount = 3;

        /// <summary>
        /// Used when the configured directory is unset or missing, or when the application is not
        /// playing; backslashes become '/' to match how GetFullPath joins paths.
        /// </summary>
        private static readonly string _defaultSavesDirectory = Path.Combine(
            UnityEngine.Application.persistentDataPath,
            "Saves").Replace('\\', '/');

        /// <summary>
        /// Set by Load before the scene change and consumed by LoadInternal; StartNewGame clears
        /// it.
        /// </summary>
        public static ExtendedSaveMetadata LoadingMetadata { get; private set; }

        public static string SavesDirectory
        {
            get
            {
                // Settings are read only in play mode, and a configured directory that no longer
                // exists falls back to the default with a warning.
                if (UnityEngine.Application.isPlaying)
                {
                    var savesDirectory = Manager<Settings>.Current.SavesDirectory.Value;
                    if (savesDirectory != null)
                    {
                        if (Directory.Exists(savesDirectory))
                        {
                            return savesDirectory;
                        }
                        UnityEngine.Debug.LogWarning($"Save directory {savesDirectory} doesn't exist, fallback to default.");
                    }
                }

                return _defaultSavesDirectory;
            }
        }

        /// <summary>
        /// Set while a save is being written.
        /// </summary>
        public static ExtendedSaveMetadata SavingMetadata { get; private set; }

        /// <summary>
        /// The filename is either null, which yields a fresh random name, or the name of the oldest
        /// existing autosave, whose file is then overwritten.
        /// </summary>
        public static ExtendedSaveMetadata Autosave(string name)
        {
            var metadata = CreateMetadataForCurrentState(GetNextAutosaveFilename());
            metadata.Name = name;
            metadata.IsAutosave = true;
            SaveInternal(metadata);
            return metadata;
        }

        /// <summary>
        /// Reads only the metadata of each .sav file, and files that fail to read are logged and
        /// skipped. Manual saves sort before autosaves because false orders first, and each group
        /// is newest first.
        /// </summary>
        public static List<TSaveMetadata> GetAllMetadata<TSaveMetadata>()
            where TSaveMetadata : SaveMetadata, new()
        {
            var items = new List<TSaveMetadata>();
            // GetFullPath("") gives the directory with a trailing slash and creates the directory
            // if it is missing.
            foreach (var file in new DirectoryInfo(GetFullPath("")).GetFiles())
            {
                try
                {
                    // Cloud-synced files named like x.cloud.sav also match, since their last
                    // extension is .sav.
                    if (file.Extension == ".sav")
                    {
                        var sharedMetadata = SaveSerializer.ReadMetadata<TSaveMetadata>(GetFullPath(file.Name));
                        // Size comes from the file length on disk.
                        sharedMetadata.Size = file.Length;
                        items.Add(sharedMetadata);
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning($"Trying to read save metadata from {file} but failed: {e.Message}");
                }
            }
            return items
                .OrderBy(x => x.IsAutosave)
                .ThenByDescending(x => x.Date)
                .ToList();
        }

        /// <summary>
        /// Rereads the file so the caller gets the extended fields the short metadata type does not
        /// carry.
        /// </summary>
        public static ExtendedSaveMetadata GetFullMetadata(this SaveMetadata shortMetadata)
        {
            return SaveSerializer.ReadMetadata<ExtendedSaveMetadata>(
                GetFullPath(shortMetadata.Filename));
        }

        public static string GetSuggestedSaveName()
        {
            // Starts from the home region's name and appends 2, 3 and so on until no existing save
            // uses it; if "Home" and "Home 2" are taken, the result is "Home 3".
            var baseSaveName = Manager<RegionManager>.Current.HomeRegion.Name;
            var saveName = baseSaveName;
            var metadataList = GetAllMetadata<SaveMetadata>();
            var suffixNumber = 2;
            while (metadataList.Any(x => x.Name == saveName))
            {
                saveName = $"{baseSaveName} {suffixNumber++}";
            }
            return saveName;
        }

        public static void Load(string scene, ExtendedSaveMetadata metadata, IEnumerable<PackId> packs)
        {
            // LoadingMetadata and the enabled packs are stored before the scene change so
            // LoadInternal can find the metadata after the switch.
            LoadingMetadata = metadata;
            EnabledPacksPerSaveHelper.SetEnabledPackIds(packs);
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// A null filename creates a new save under a random name. Only such new saves are renamed
        /// to the cloud-sync suffix when cloud sync is on, and only after the file has been
        /// written.
        /// </summary>
        public static ExtendedSaveMetadata Save(string name, string filename = null)
        {
            var metadata = CreateMetadataForCurrentState(filename);
            metadata.Name = name;
            SaveInternal(metadata);
            if (filename == null)
            {
                if (Manager<Settings>.Current.CloudSync)
                {
                    metadata.ToggleSync();
                }
            }
            return metadata;
        }

        public static void StartNewGame(string scene, WorldSettings gameSettings)
        {
            // Clearing pending load metadata makes LoadInternal return false in the new scene.
            LoadingMetadata = null;
            TrackStartNewGame(gameSettings);
            WorldSettings.Initialize(gameSettings);
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// Creates the saves directory on demand so callers can write or list files right away;
        /// paths are joined with '/'.
        /// </summary>
        internal static string GetFullPath(string filename)
        {
            var directoryPath = SavesDirectory;
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            return $"{directoryPath}/{filename}";
        }

        internal static bool LoadInternal()
        {
            if (LoadingMetadata != null)
            {
                SaveSerializer.Read(GetFullPath(LoadingMetadata.Filename), LoadingMetadata);
                // Records the loaded save's name as the current save name.
                LazyManager<CurrentSaveMetadata>.Current.Name = LoadingMetadata.Name;
                LoadingMetadata = null;
                return true;
            }
            return false;
        }

        internal static void Remove(ExtendedSaveMetadata metadata)
        {
            File.Delete(GetFullPath(metadata.Filename));
        }

        /// <summary>
        /// Captures a 120x90 screenshot and the live game state. Path.ChangeExtension turns a bare
        /// random name such as "abcd1234xyz" into "abcd1234xyz.sav" and leaves a reused autosave
        /// name such as "a.cloud.sav" unchanged.
        /// </summary>
        private static ExtendedSaveMetadata CreateMetadataForCurrentState(string filename)
        {
            var screenshot = Helper.TakeScreenshot(120, 90, false);
            var metadata = new ExtendedSaveMetadata
            {
                Filename = Path.ChangeExtension(filename ?? GetNewSaveFilename(), "sav"),
                Screenshot = screenshot.EncodeToPNG(),
                FormattedMoney = UIFormat.Money.Format(Company.Current.Money),
                Playtime = LazyManager<TimeManager>.Current.UnscaledWorldTime,
                Date = DateTime.Now,
                BuildVersion = UnityEngine.Application.version,
                Cheater = Company.Current.Cheater,
                SeedString = WorldSettings.Current.SeedString
            };
            // Pack entries come from the packs enabled for this save and keep only the id and
            // title.
            metadata.Packs = LazyManager<PackManager>.Current
                .GetPacks(EnabledPacksPerSaveHelper.GetEnabledPackIds())
                .Select(x => new ExtendedSaveMetadata.SaveMetadataPack
                {
                    Id = x.Id,
                    Title = x.Title
                })
                .ToArray();
            // Each rule key is stored with the title it resolves to at save time.
            var ruleKeys = WorldSettings.Current.CustomRules.GetAll();
            metadata.CustomRules = ruleKeys
                .ToList()
                .Select(x => new ExtendedSaveMetadata.CustomRule
                {
                    Key = x,
                    CachedTitle = WorldSettings.Current.CustomRules.GetTitle(x)
                })
                .ToArray();
            return metadata;
        }

        private static string GetNewSaveFilename()
        {
            // The random name looks like "abcd1234.xyz". Removing the dot gives "abcd1234xyz", so
            // ChangeExtension later appends .sav instead of replacing the random part.
            return Path.GetRandomFileName().Replace(".", "");
        }

        private static string GetNextAutosaveFilename()
        {
            var metadata = GetAllMetadata<SaveMetadata>()
                .Where(x => x.IsAutosave)
                .ToList();
            // Fewer than three autosaves returns null, so a new file is created. Otherwise the
            // oldest by date is reused: with autosaves from 1, 2 and 3 hours ago, the 3-hour-old
            // file is overwritten.
            return metadata.Count < AutosavesCount
                ? null
                : metadata.OrderBy(x => x.Date).First().Filename;
        }

        private static void SaveInternal(ExtendedSaveMetadata metadata)
        {
            // SavingMetadata is non-null only while Write runs, and the current save name changes
            // only after Write returns.
            SavingMetadata = metadata;
            Write(metadata.Filename, metadata);
            LazyManager<CurrentSaveMetadata>.Current.Name = metadata.Name;
            SavingMetadata = null;
        }

        private static void TrackStartNewGame(WorldSettings gameSettings)
        {
            Manager<AnalyticsManager>.Current.TrackEvent(
                new NewGameStartedEvent(gameSettings));
        }

        /// <summary>
        /// Serializes to filename.tmp first, then deletes the old file and moves the temporary one
        /// into place, so a failed serialization leaves the previous save untouched; File.Delete
        /// does not throw when no previous file exists.
        /// </summary>
        private static void Write(string filename, ExtendedSaveMetadata metadata)
        {
            filename = GetFullPath(filename);
            var temporaryFilename = $"{filename}.tmp";
            SaveSerializer.Write(temporaryFilename, metadata);
            File.Delete(filename);
            File.Move(temporaryFilename, filename);
            GC.Collect();
        }
    }
}

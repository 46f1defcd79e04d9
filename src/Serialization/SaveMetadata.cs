/*
 * Basic metadata stored with each save: name, file, date, format version, size and autosave flag.
 * The filename suffix records whether cloud sync is on, and ToggleSync flips it by renaming the
 * file on disk.
 */
using System;

namespace QuateRel.Serialization
{
    public class SaveMetadata
    {
        private const string SyncDisabledFilenameSuffix = ".sav";
        private const string SyncEnabledFilenameSuffix = ".cloud.sav";

        [Obsolete("Use IsAutosave property instead.")]
        public bool Autosave => IsAutosave;

        public DateTime Date { get; set; }
        public string Filename { get; set; }
        public bool IsAutosave { get; set; }

        /// <summary>
        /// Sync state comes only from the filename suffix.
        /// </summary>
        public bool IsSyncEnabled => Filename.EndsWith(SyncEnabledFilenameSuffix);

        public string Name { get; set; }
        public long Size { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// Autosaves from version 4 on show the badge and the name, for example "AUTO • Home";
        /// older autosaves show only the upper-cased badge.
        /// </summary>
        public string GetDisplayName(string autosaveBadge)
        {
            autosaveBadge = autosaveBadge.ToUpper();
            if (!IsAutosave)
            {
                return Name;
            }
            return Version >= 4
                ? $"{autosaveBadge} • {Name}"
                : autosaveBadge;
        }

        public void ToggleSync()
        {
            var oldSuffix = SyncDisabledFilenameSuffix;
            var newSuffix = SyncEnabledFilenameSuffix;
            // When sync is already on, the suffixes are swapped, so "game.cloud.sav" becomes
            // "game.sav"; otherwise "game.sav" becomes "game.cloud.sav".
            Helper.ConditionalSwap(ref oldSuffix, ref newSuffix, IsSyncEnabled);
            var newFilename = $"{Filename.Substring(0, Filename.Length - oldSuffix.Length)}{newSuffix}";
            var fullPath = SaveManager.GetFullPath(Filename);
            var newFullPath = SaveManager.GetFullPath(newFilename);
            // Renames only when the source exists and the target does not, and Filename changes
            // only after the move succeeds.
            if (System.IO.File.Exists(fullPath) && !System.IO.File.Exists(newFullPath))
            {
                System.IO.File.Move(fullPath, newFullPath);
                Filename = newFilename;
            }
        }
    }
}

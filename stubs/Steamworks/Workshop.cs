// Stand-in for the Steamworks.NET API: the Steam Workshop, kept as a folder on this machine. The folder is named by
// the environment variable QUATEREL_WORKSHOP, else it is "QuateRelWorkshop" in the temp folder. Each item is a
// subfolder named by its id, holding item.json (its details), content/ (a copy of the submitted content folder)
// and the submitted preview file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Steamworks
{
    internal sealed class Workshop
    {
        public const string FolderVariable = "QUATEREL_WORKSHOP";

        private const string ItemFileName = "item.json";
        private const string ContentFolderName = "content";
        private const string PreviewFileName = "preview";

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { WriteIndented = true };
        private static readonly object Sync = new object();
        private static Workshop _current;

        private Workshop(string root)
        {
            Root = root;
        }

        public static Workshop Current
        {
            get
            {
                lock (Sync)
                {
                    return _current ??= new Workshop(FindRoot());
                }
            }
        }

        public string Root { get; }

        /// <summary>
        /// Reads the folder's name from the environment again.
        /// </summary>
        public static void Reopen()
        {
            lock (Sync)
            {
                _current = new Workshop(FindRoot());
            }
        }

        public static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// The new id is one above the highest id in the folder.
        /// </summary>
        public WorkshopItem CreateItem(AppId_t appId, CSteamID owner)
        {
            lock (Sync)
            {
                Directory.CreateDirectory(Root);
                ulong id = GetItemIds().DefaultIfEmpty(0UL).Max() + 1;
                while (Directory.Exists(GetItemFolder(id)))
                {
                    id++;
                }

                Directory.CreateDirectory(GetItemFolder(id));
                uint now = Now();
                var item = new WorkshopItem
                {
                    Id = id,
                    AppId = (uint)appId,
                    Owner = (ulong)owner,
                    Created = now,
                    Updated = now
                };
                Save(item);
                return item;
            }
        }

        public bool TryGetItem(PublishedFileId_t id, out WorkshopItem item)
        {
            item = Load((ulong)id);
            return item != null;
        }

        public List<WorkshopItem> GetItems()
        {
            return GetItemIds().Select(Load).Where(x => x != null).ToList();
        }

        public void Save(WorkshopItem item)
        {
            string path = Path.Combine(GetItemFolder(item.Id), ItemFileName);
            string temporary = path + ".new";
            File.WriteAllText(temporary, JsonSerializer.Serialize(item, JsonOptions));
            File.Move(temporary, path, true);
        }

        public string GetContentFolder(ulong id)
        {
            return Path.Combine(GetItemFolder(id), ContentFolderName);
        }

        /// <summary>
        /// Replaces the item's content with a copy of the given folder and returns its size in bytes.
        /// The copy is made beside the old content first, so a folder can be copied onto itself.
        /// </summary>
        public long ReplaceContent(ulong id, string sourceFolder)
        {
            string target = GetContentFolder(id);
            string copy = target + ".new";
            if (Directory.Exists(copy))
            {
                Directory.Delete(copy, true);
            }

            long size = CopyFolder(new DirectoryInfo(sourceFolder), copy);
            if (Directory.Exists(target))
            {
                Directory.Delete(target, true);
            }

            Directory.Move(copy, target);
            return size;
        }

        /// <summary>
        /// The preview keeps the extension of the submitted file.
        /// </summary>
        public void ReplacePreview(ulong id, string previewFile)
        {
            string folder = GetItemFolder(id);
            byte[] preview = File.ReadAllBytes(previewFile);
            foreach (string old in Directory.GetFiles(folder, PreviewFileName + ".*"))
            {
                File.Delete(old);
            }

            File.WriteAllBytes(Path.Combine(folder, PreviewFileName + Path.GetExtension(previewFile)), preview);
        }

        private static string FindRoot()
        {
            string root = Environment.GetEnvironmentVariable(FolderVariable);
            return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "QuateRelWorkshop") : Path.GetFullPath(root);
        }

        private static long CopyFolder(DirectoryInfo source, string target)
        {
            Directory.CreateDirectory(target);
            long size = 0;
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target, file.Name));
                size += file.Length;
            }

            foreach (DirectoryInfo folder in source.GetDirectories())
            {
                size += CopyFolder(folder, Path.Combine(target, folder.Name));
            }

            return size;
        }

        private string GetItemFolder(ulong id)
        {
            return Path.Combine(Root, id.ToString());
        }

        private IEnumerable<ulong> GetItemIds()
        {
            if (!Directory.Exists(Root))
            {
                return Enumerable.Empty<ulong>();
            }

            return Directory.GetDirectories(Root)
                .Select(Path.GetFileName)
                .Select(name => ulong.TryParse(name, out ulong id) ? id : 0UL)
                .Where(id => id != 0)
                .ToList();
        }

        /// <summary>
        /// Null when the item does not exist or its item.json can't be read.
        /// </summary>
        private WorkshopItem Load(ulong id)
        {
            string path = Path.Combine(GetItemFolder(id), ItemFileName);
            try
            {
                return File.Exists(path) ? JsonSerializer.Deserialize<WorkshopItem>(File.ReadAllText(path)) : null;
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException || ex is UnauthorizedAccessException)
            {
                LocalClient.Warn($"Workshop item {id} can't be read: {ex.Message}");
                return null;
            }
        }
    }
}

using System.Collections;
using System.IO;
using Ionic.Zip;

namespace QuateRel.Utils
{
    /// <summary>
    /// Shares files the way a desktop game can: packs them into one zip archive, written on a
    /// worker thread, and shows the archive in the file browser so the player can send it on.
    /// </summary>
    public static class ShareFileHelper
    {
        /// <summary>
        /// Runs as a coroutine. The files go into the archive's root; an archive already at the
        /// path is replaced. Nothing is revealed if writing fails.
        /// </summary>
        public static IEnumerator Share(string zipPath, string[] fileNames)
        {
            var promise = new Promise<bool>();
            using (var zipFile = new ZipFile())
            {
                foreach (var fileName in fileNames)
                {
                    zipFile.AddFile(fileName, string.Empty);
                }

                using (var stream = File.Create(zipPath))
                {
                    var saving = zipFile.SaveAsync(promise, stream, new System.Progress<float>());
                    while (saving.MoveNext())
                    {
                        yield return saving.Current;
                    }
                }
            }

            if (!promise.IsFailed && !promise.IsCanceled && FileUtils.IsRevealSupported)
            {
                FileUtils.Reveal(zipPath);
            }
        }
    }
}

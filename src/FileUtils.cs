using System;
using System.Diagnostics;
using System.IO;
using Ionic.Zip;
using UnityEngine.Profiling;

public static class FileUtils
{
    public static bool IsRevealSupported => true;

    public static void CopyDirectory(string source, string destination, Func<string, bool> predicate = null)
    {
        foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            if (predicate != null && !predicate(file))
            {
                UnityEngine.Debug.Log("Ignored " + file);
                continue;
            }

            // Each copied path has its leading source prefix swapped for the
            // destination, so files keep their relative layout under the destination folder.
            var target = destination + file.Substring(source.Length);
            // Subfolders are created on demand per file; existing files at the target are
            // overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    public static void Reveal(string path)
    {
        // Folders are opened directly; a file is instead selected inside its parent folder in
        // Windows Explorer.
        var attributes = File.GetAttributes(path);
        var arguments = attributes.HasFlag(FileAttributes.Directory) ? "" : " /select,";

        var info = new ProcessStartInfo
        {
            FileName = "explorer",
            Arguments = $"/e," + arguments + $" \"{path.Replace('/', '\\')}\"",
        };

        Process.Start(info);
    }

    /// <summary>
    /// Sums the uncompressed sizes of all entries, useful for checking free space before
    /// extracting.
    /// </summary>
    public static long GetUncompressedSize(this ZipFile zip)
    {
        long size = 0;
        foreach (var entry in zip)
        {
            size += entry.UncompressedSize;
        }
        return size;
    }
}

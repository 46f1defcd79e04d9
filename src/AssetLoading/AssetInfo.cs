/*
 * Describes one asset file found in a pack. Create derives a lower-case Uri of the form
 * "pack/name.ext", a path relative to the pack directory and the file's other parts, and the
 * numeric Id is a stable hash of that Uri.
 */
using System;
using System.IO;
using QuateRel.AssetManagement;

namespace QuateRel.AssetLoading
{
  public class AssetInfo
  {
    public string DirectoryPath { get; set; }

    public string Extension { get; set; }

    public string FilePath { get; set; }

    /// <summary>
    /// A stable hash of the lower-cased Uri (the same in every run, as saves need); it can collide.
    /// </summary>
    public int Id => AssetInfo.GetId(this.Uri);

    [Obsolete("Use Pack property instead.")]
    public bool IsBasePack => this.Pack is BasePack;

    public string LegacyUri { get; set; }

    public string Name { get; set; }

    public Pack Pack { get; set; }

    public string PackName { get; set; }

    public string RelativeFilePath { get; set; }

    public string Uri { get; set; }

    public static AssetInfo Create(Pack pack, FileInfo fileInfo)
    {
      string lower1 = pack.Name.ToLower();
      // The trailing separator makes the Uri treat the pack directory as a folder, so
      // MakeRelativeUri yields a path inside it.
      Uri uri = new Uri(pack.Directory.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar);
      string lower2 = Path.GetFileNameWithoutExtension(fileInfo.Name).ToLower();
      // Drops the leading dot; a file with no extension makes Substring throw.
      string lower3 = fileInfo.Extension.Substring(1, fileInfo.Extension.Length - 1).ToLower();
      return new AssetInfo()
      {
        Uri = lower1 + "/" + lower2 + "." + lower3,
        LegacyUri = pack.Name + "/" + lower2 + "." + lower3,
        PackName = lower1,
        Name = lower2,
        Extension = lower3,
        FilePath = fileInfo.FullName,
        DirectoryPath = fileInfo.DirectoryName,
        RelativeFilePath = System.Uri.UnescapeDataString(uri.MakeRelativeUri(new Uri(fileInfo.FullName)).ToString()),
        Pack = pack
      };
    }

    /// <summary>
    /// For example, "base/house.obj" gives ("base", "house", "obj"). Only the first two dot parts
    /// are used, so "a/b.c.d" gives ("a", "b", "c"). Input with no '/' or no '.' throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static (string packName, string name, string extension) DeconstructUri(
      string uri)
    {
      string[] strArray = uri.Split('/', StringSplitOptions.None);
      string str1 = strArray[0];
      string[] strArray1 = strArray[1].Split('.', StringSplitOptions.None);
      string str2 = strArray1[0];
      string str3 = strArray1[1];
      return (str1, str2, str3);
    }

    public static int GetId(string uri) => uri.GetStableHashCode();
  }
}

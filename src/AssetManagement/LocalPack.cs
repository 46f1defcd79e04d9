/*
 * A pack in a local directory whose title, description, tags, hidden flag, dependencies and
 * published file id come from mod.json. LoadMetadata must run before any of those are read, or
 * they throw InvalidOperationException. StripMetadataFile moves mod.json to a temp copy and
 * removes it; WriteMetadataFile writes the in-memory metadata back and deletes that copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace QuateRel.AssetManagement {
  public sealed class LocalPack : Pack {
    private readonly LocalPackId _id;
    private Metadata _metadata;

    public LocalPack(DirectoryInfo directory) : base(directory) {
      _id = (LocalPackId) Name;
    }

    public override string Description => GetMetadata().Description;
    public override PackId Id => _id;
    public bool IsHidden => GetMetadata().Hidden;
    public override string Name => Directory.Name;
    public bool Published => GetMetadata().PublishedFileId.HasValue;
    public ulong? PublishedFileId => GetMetadata().PublishedFileId;
    /// <summary>
    /// Returns a new array on each read, empty when mod.json has no tags.
    /// </summary>
    public string[] Tags => GetMetadata().Tags?.ToArray() ?? new string[0];
    public override string Title => GetMetadata().Title;

    public bool HasMetadata() {
      return File.Exists(GetMetadataPath());
    }

    public void LoadMetadata() {
      var settings = new JsonSerializerSettings();
      settings.Converters.Add(new PackIdJsonConverter());
      // PackIdJsonConverter is registered so Dependencies deserialize into PackId values.
      _metadata = JsonConvert.DeserializeObject<Metadata>(File.ReadAllText(GetMetadataPath()), settings);
    }

    public override string ToString() {
      return Name + " (local)";
    }

    internal void SetPublishedFileId(ulong publishedFileId) {
      // Changes only the loaded metadata; WriteMetadataFile persists it.
      GetMetadata().PublishedFileId = publishedFileId;
    }

    internal void StripMetadataFile() {
      File.Copy(GetMetadataPath(), GetTempMetadataPath(), true);
      File.Delete(GetMetadataPath());
    }

    internal void WriteMetadataFile() {
      var settings = new JsonSerializerSettings();
      settings.Converters.Add(new PackIdJsonConverter());
      File.WriteAllText(GetMetadataPath(), JsonConvert.SerializeObject(GetMetadata(), Formatting.Indented, settings));
      File.Delete(GetTempMetadataPath());
    }

    private Metadata GetMetadata() {
      return _metadata ?? throw new InvalidOperationException("No metadata is loaded for local pack " + Name + ".");
    }

    private string GetMetadataPath() {
      return GetFilePath("mod.json");
    }

    private string GetTempMetadataPath() {
      // The temp path is relative to the process working directory, outside the pack folder.
      return "Content/" + Directory.Name + ".mod.json.temp";
    }

    public override IEnumerable<PackId> GetDependencies() => GetMetadata().Dependencies?.ToArray() ?? new PackId[0];

    private class Metadata {
      public PackId[] Dependencies {
        get; set;
      }

      public string Description {
        get; set;
      }

      public bool Hidden {
        get; set;
      }

      public ulong? PublishedFileId {
        get; set;
      }

      public string[] Tags {
        get; set;
      }

      public string Title {
        get; set;
      }
    }
  }
}

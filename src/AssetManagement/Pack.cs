/*
 * Base for packs backed by a directory. A null directory marks the pack as not installed, which
 * makes file paths null and preview checks false. Enabled state is read from the
 * PackEnabledStateManager by Id.
 */
using System.Collections.Generic;
using System.IO;

namespace QuateRel.AssetManagement {
  public abstract class Pack {
    protected Pack(DirectoryInfo directory) {
      Directory = directory;
    }

    public DirectoryInfo Directory {
      get;
    }

    public bool Installed => Directory != null;
    public bool IsEnabled => LazyManager<PackEnabledStateManager>.Current.Get(Id);
    public abstract string Description { get; }
    public abstract PackId Id { get; }
    public abstract string Name { get; }
    public abstract string Title { get; }

    public abstract IEnumerable<PackId> GetDependencies();

    public byte[] GetPreviewData() {
      // Returns null, rather than throwing, when there is no preview.
      return !HasPreview() ? null : File.ReadAllBytes(GetPreviewFilePath());
    }

    public string GetPreviewFilePath() {
      return GetFilePath("preview.png");
    }

    public bool HasPreview() {
      return Installed && File.Exists(GetPreviewFilePath());
    }

    protected string GetFilePath(string relativePath) {
      return !Installed ? null : Directory.FullName + "/" + relativePath;
    }
  }
}

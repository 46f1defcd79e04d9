/*
 * A pack whose id is a LocalPackId of its directory name and which has no dependencies. Its title
 * and description come from localization keys, looked up in the current locale on every read.
 */
using System.Collections.Generic;
using System.IO;
using QuateRel.Localization;

namespace QuateRel.AssetManagement {
  public sealed class BasePack : Pack {
    private readonly string _descriptionKey;
    private readonly LocalPackId _id;
    private readonly string _titleKey;

    public BasePack(DirectoryInfo directory, string titleKey, string descriptionKey) : base(directory) {
      // Name is read here after the base constructor has set Directory, which Name depends on.
      _id = new LocalPackId(Name);
      _titleKey = titleKey;
      _descriptionKey = descriptionKey;
    }

    public override string Description => LazyManager<LocaleManager>.Current.Locale.GetString(_descriptionKey);
    public override PackId Id => _id;
    public override string Name => Directory.Name;
    public override string Title => GetTitle(LazyManager<LocaleManager>.Current.Locale);

    public override IEnumerable<PackId> GetDependencies() {
      return new PackId[0];
    }

    public string GetTitle(Locale locale) {
      return locale.GetString(_titleKey);
    }

    public override string ToString() {
      return Name + " (base)";
    }
  }
}

/*
 * Supplies the detail fields shown for a local pack. Fields with no local value show a dash, and
 * there is no URL.
 */
using System;

namespace QuateRel.AssetManagement.UI {
  public class LocalPackDetails : IPackDetails {
    private const string EmptyValue = "—";
    private readonly LocalPack _pack;

    public LocalPackDetails(LocalPack pack) {
      _pack = pack ?? throw new ArgumentNullException(nameof(pack));
    }

    /// <summary>
    /// Local packs report the build of the running game.
    /// </summary>
    public string Build => BuildVersion.Current.ToShortestString();
    public string Description => _pack.Description?.TrimMultiline();
    public string Owner => EmptyValue;
    public string Size => EmptyValue;
    /// <summary>
    /// Falls back to the pack name when the title is null, empty or whitespace.
    /// </summary>
    public string Title => string.IsNullOrWhiteSpace(_pack.Title) ? _pack.Name : _pack.Title;
    public string Updated => EmptyValue;
    public string Url => null;
  }
}

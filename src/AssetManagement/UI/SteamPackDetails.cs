/*
 * Adapts a SteamPack to IPackDetails and formats each value for display. A null pack is rejected.
 * The owner falls back to a dash, the title falls back to the pack name, and the description is
 * trimmed only when present. The updated date uses the short date pattern of the current locale,
 * and the URL is built from the published file id.
 */
using System;
using QuateRel.Localization;

namespace QuateRel.AssetManagement.UI
{
    public class SteamPackDetails : IPackDetails
    {
        private const string EmptyValue = "—";

        private readonly SteamPack _pack;

        public SteamPackDetails(SteamPack pack)
        {
            if (pack == null)
            {
                throw new ArgumentNullException(nameof(pack));
            }

            _pack = pack;
        }

        public string Build => _pack.BuildVersion.ToShortestString();
        public string Description => _pack.Description?.TrimMultiline();
        public string Owner => _pack.Owner ?? EmptyValue;
        public string Size => _pack.Size.ToFileSizeString();
        public string Title => _pack.Title ?? _pack.Name;

        /// <summary>
        /// "d" is the standard short date format, applied with the culture of the active locale
        /// instead of the system culture.
        /// </summary>
        public string Updated => _pack.Updated.ToString("d", LazyManager<LocaleManager>.Current.Locale.CultureInfo);

        public string Url => SteamWorkshopHelper.GetItemUrl((ulong)_pack.PublishedFileId);
    }
}

namespace QuateRel.AssetLoading
{
    /// <summary>
    /// Shorthands on AssetInfo for the localized strings of an asset, keyed "uri#Property".
    /// </summary>
    public static class AssetInfoExtensions
    {
        /// <summary>
        /// The display name, or the raw key when the locale has no translation.
        /// </summary>
        public static DisplayString GetDisplayNameOrKey(this AssetInfo assetInfo)
        {
            return AssetHandlerHelper.GetDisplayNameOrKey(assetInfo);
        }

        /// <summary>
        /// The localized property, or null when the locale has no such key.
        /// </summary>
        public static DisplayString GetString(this AssetInfo assetInfo, string propertyName)
        {
            return AssetHandlerHelper.TryGetString(assetInfo, propertyName, out var result) ? result : null;
        }
    }
}

/*
 * Extends the basic save header with what is captured at save time: build version, cheat flag,
 * custom rules with titles, formatted money, packs, playtime, a PNG screenshot and the world seed,
 * plus a check for saves from builds too old to use.
 */
using QuateRel.AssetManagement;

namespace QuateRel.Serialization
{
    public class ExtendedSaveMetadata : SaveMetadata
    {
        public string BuildVersion { get; set; }
        public bool Cheater { get; set; }
        public CustomRule[] CustomRules { get; set; }
        public string FormattedMoney { get; set; }
        public SaveMetadataPack[] Packs { get; set; }
        public float Playtime { get; set; }
        public byte[] Screenshot { get; set; }
        public string SeedString { get; set; }

        /// <summary>
        /// A build version that fails to parse counts as obsolete; otherwise only a major version
        /// below 85 does, so 84.x returns true and 85.0 returns false.
        /// </summary>
        public bool IsObsolete()
        {
            if (!QuateRel.BuildVersion.TryParse(this.BuildVersion, out QuateRel.BuildVersion buildVersion))
            {
                return true;
            }
            return buildVersion.Major < 85;
        }

        public class CustomRule
        {
            public string CachedTitle { get; set; }
            public string Key { get; set; }
        }

        public class SaveMetadataPack
        {
            public PackId Id { get; set; }
            public bool Missing { get; set; }
            public string Title { get; set; }
        }
    }
}

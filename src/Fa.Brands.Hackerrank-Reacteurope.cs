/*
 * Supplies ready-made icon values as static properties: each one builds a fresh FontIcon that
 * pairs the FontAwesome6Brands font with a single character naming one glyph in that font. Callers
 * read a property such as Fa.Brands.Hackerrank and get an icon they can hand to whatever UI code
 * consumes FontIcon. The properties do not depend on each other, share no state and need no call
 * order, since each read only runs its own object initializer. The entries are kept in
 * case-insensitive alphabetical order of property name.
 */
using QuateRel.UI;

namespace QuateRel {
    public static partial class Fa {
        public static partial class Brands {
            public static FontIcon Hackerrank => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF5F7" };
            /// <summary>
            /// Code points below U+F000, like this one, are still inside the Unicode Private Use
            /// Area (U+E000 to U+F8FF), as are all the code points in this class. Unicode gives
            /// such code points no standard glyph. They display the intended shape only when drawn
            /// with the font named beside them, which is why every entry sets Font together with
            /// Symbol.
            /// </summary>
            public static FontIcon Hashnode => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE499" };
            public static FontIcon Hips => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF452" };
            public static FontIcon HireAHelper => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B0" };
            public static FontIcon Hive => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE07F" };
            public static FontIcon Hooli => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF427" };
            public static FontIcon Hornbill => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF592" };
            public static FontIcon Hotjar => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B1" };
            public static FontIcon Houzz => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF27C" };
            /// <summary>
            /// Font is set in each initializer rather than relying on a constructor default, so
            /// each property states its font explicitly. A new entry copied from an existing one
            /// keeps that pairing.
            /// </summary>
            public static FontIcon Html5 => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF13B" };
            public static FontIcon Hubspot => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B2" };
            public static FontIcon Ideal => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE013" };
            public static FontIcon Imdb => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2D8" };
            public static FontIcon Instagram => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF16D" };
            public static FontIcon Instalod => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE081" };
            public static FontIcon Intercom => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF7AF" };
            public static FontIcon InternetExplorer => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF26B" };
            public static FontIcon Invision => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF7B0" };
            public static FontIcon Ioxhost => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF208" };
            public static FontIcon ItchIo => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF83A" };
            public static FontIcon Itunes => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B4" };
            /// <summary>
            /// ItunesNote uses F3B5 and Itunes uses F3B4. Names that share a prefix still map to
            /// separate code points, so choosing the shorter name does not fall back to the longer
            /// one's glyph.
            /// </summary>
            public static FontIcon ItunesNote => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B5" };
            public static FontIcon Java => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4E4" };
            public static FontIcon JediOrder => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50E" };
            public static FontIcon Jenkins => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B6" };
            public static FontIcon Jira => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF7B1" };
            public static FontIcon Joget => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B7" };
            public static FontIcon Joomla => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1AA" };
            /// <summary>
            /// Names are used exactly as listed, including short ones such as Js. Renaming a
            /// property breaks every caller that refers to it by name, while the Symbol value can
            /// change without touching callers.
            /// </summary>
            public static FontIcon Js => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3B8" };
            public static FontIcon Jsfiddle => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1CC" };
            public static FontIcon Kaggle => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF5FA" };
            public static FontIcon Keybase => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F5" };
            public static FontIcon Keycdn => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3BA" };
            public static FontIcon Kickstarter => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3BB" };
            /// <summary>
            /// KickstarterK (F3BC) sits directly after Kickstarter (F3BB) because the sort is by
            /// name. The hex values themselves follow no order in this class.
            /// </summary>
            public static FontIcon KickstarterK => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3BC" };
            public static FontIcon Korvue => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF42F" };
            public static FontIcon Laravel => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3BD" };
            public static FontIcon Lastfm => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF202" };
            public static FontIcon Leanpub => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF212" };
            public static FontIcon Less => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF41D" };
            public static FontIcon Line => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3C0" };
            public static FontIcon Linkedin => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF08C" };
            /// <summary>
            /// Under ordinal comparison, LinkedinIn comes after Linkedin because a longer name that
            /// starts with a shorter one sorts after it. New entries go in the same way.
            /// </summary>
            public static FontIcon LinkedinIn => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF0E1" };
            public static FontIcon Linode => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2B8" };
            public static FontIcon Linux => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF17C" };
            public static FontIcon Lyft => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3C3" };
            public static FontIcon Magento => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3C4" };
            public static FontIcon Mailchimp => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF59E" };
            public static FontIcon Mandalorian => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50F" };
            public static FontIcon Markdown => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF60F" };
            public static FontIcon Mastodon => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F6" };
            public static FontIcon Maxcdn => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF136" };
            public static FontIcon Mdb => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF8CA" };
            public static FontIcon Medapps => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3C6" };
            public static FontIcon Medium => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF23A" };
            public static FontIcon Medrt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3C8" };
            public static FontIcon Meetup => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2E0" };
            public static FontIcon Megaport => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF5A3" };
            public static FontIcon Mendeley => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF7B3" };
            /// <summary>
            /// Meta uses E49B and Microblog uses E01A, so values from the E block and the F block
            /// sit next to each other. The font range of a code point gives no hint of where its
            /// entry belongs; only the name decides that.
            /// </summary>
            public static FontIcon Meta => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE49B" };
            public static FontIcon Microblog => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE01A" };
            public static FontIcon Microsoft => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3CA" };
            public static FontIcon Mix => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3CB" };
            public static FontIcon Mixcloud => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF289" };
            public static FontIcon Mixer => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE056" };
            public static FontIcon Mizuni => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3CC" };
            public static FontIcon Modx => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF285" };
            public static FontIcon Monero => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D0" };
            public static FontIcon Napster => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D2" };
            public static FontIcon Neos => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF612" };
            /// <summary>
            /// NfcDirectional (E530) and NfcSymbol (E531) are adjacent code points, much like
            /// Kickstarter and KickstarterK. Each is still a separate property with its own
            /// initializer.
            /// </summary>
            public static FontIcon NfcDirectional => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE530" };
            public static FontIcon NfcSymbol => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE531" };
            public static FontIcon Nimblr => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF5A8" };
            public static FontIcon Node => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF419" };
            public static FontIcon NodeJs => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D3" };
            public static FontIcon Npm => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D4" };
            /// <summary>
            /// A digit inside a name, as in Ns8, is ordered by its character code. The digit 8
            /// sorts before the letter u, which puts Ns8 ahead of Nutritionix.
            /// </summary>
            public static FontIcon Ns8 => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D5" };
            public static FontIcon Nutritionix => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D6" };
            public static FontIcon OctopusDeploy => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE082" };
            public static FontIcon Odnoklassniki => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF263" };
            public static FontIcon OldRepublic => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF510" };
            public static FontIcon Opencart => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF23D" };
            public static FontIcon Openid => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF19B" };
            public static FontIcon Opera => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF26A" };
            public static FontIcon OptinMonster => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF23C" };
            public static FontIcon Orcid => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF8D2" };
            public static FontIcon Osi => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF41A" };
            public static FontIcon Padlet => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE4A0" };
            /// <summary>
            /// Page4 comes before Pagelines for the same reason, because the digit 4 sorts before
            /// the lowercase l at that position.
            /// </summary>
            public static FontIcon Page4 => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D7" };
            public static FontIcon Pagelines => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF18C" };
            public static FontIcon Palfed => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D8" };
            public static FontIcon Patreon => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3D9" };
            public static FontIcon Paypal => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1ED" };
            public static FontIcon Perbyte => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE083" };
            public static FontIcon Periscope => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3DA" };
            public static FontIcon Phabricator => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3DB" };
            public static FontIcon PhoenixFramework => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3DC" };
            public static FontIcon PhoenixSquadron => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF511" };
            public static FontIcon Php => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF457" };
            public static FontIcon PiedPiper => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2AE" };
            /// <summary>
            /// PiedPiper, PiedPiperAlt, PiedPiperHat and PiedPiperPp sit in a run ordered by
            /// suffix. Each has its own code point (F2AE, F1A8, F4E5, F1A7), and those values run
            /// in a different order from the names.
            /// </summary>
            public static FontIcon PiedPiperAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A8" };
            public static FontIcon PiedPiperHat => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4E5" };
            public static FontIcon PiedPiperPp => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A7" };
            public static FontIcon Pinterest => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF0D2" };
            /// <summary>
            /// PinterestP (F231) and Pinterest (F0D2) are unrelated code points even though the
            /// names differ by one letter. Swapping the escapes between such close names changes
            /// the glyph each property shows, with no other sign of the mistake.
            /// </summary>
            public static FontIcon PinterestP => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF231" };
            public static FontIcon Pix => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE43A" };
            public static FontIcon Playstation => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3DF" };
            public static FontIcon ProductHunt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF288" };
            public static FontIcon Pushed => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3E1" };
            public static FontIcon Python => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3E2" };
            /// <summary>
            /// Qq is listed under its name as given, with no extra spelling, and follows the same
            /// initializer pattern as every other entry.
            /// </summary>
            public static FontIcon Qq => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1D6" };
            public static FontIcon Quinscape => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF459" };
            public static FontIcon Quora => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2C4" };
            public static FontIcon RaspberryPi => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF7BB" };
            public static FontIcon Ravelry => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2D9" };
            public static FontIcon React => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF41B" };
            /// <summary>
            /// Reacteurope is the last entry alphabetically, after React. A property added past it
            /// must still sort after Reacteurope to keep the list ordered.
            /// </summary>
            public static FontIcon Reacteurope => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF75D" };
        }
    }
}

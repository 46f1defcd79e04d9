/*
 * Supplies brand icons from the Font Awesome 6 Brands font as static properties that callers read
 * to get a ready FontIcon value. Each property is an expression-bodied getter that builds a fresh
 * FontIcon, sets its Font to the brands font and its Symbol to a one-character string holding that
 * glyph's code point, and returns it. Nothing is cached or shared between reads. Brands sits
 * inside Fa, and both are static partial classes, so the compiler merges every declaration of them
 * into one type. Callers reach an icon as Fa.Brands.Name, and the returned object belongs to the
 * caller to modify or discard.
 */
using QuateRel.UI;

namespace QuateRel
{
	public static partial class Fa
	{
		public static partial class Brands
		{
			/// <summary>
			/// Because this is a getter declared with =&gt; rather than a field initializer, the
			/// right-hand side runs on every read. Reading Fa.Brands.Connectdevelop twice gives two
			/// separate FontIcon objects, so object.ReferenceEquals on them is false, and changing
			/// one object's properties leaves the other and all later reads untouched.
			/// </summary>
			public static FontIcon Connectdevelop => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF20E" };
			/// <summary>
			/// The object initializer first runs FontIcon's parameterless constructor, then assigns
			/// Font and Symbol in that order. So FontIcon needs an accessible parameterless
			/// constructor and settable or init-only Font and Symbol properties for these lines to
			/// compile, and any defaults the constructor gives those two are overwritten.
			/// </summary>
			public static FontIcon Contao => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF26D" };
			public static FontIcon CottonBureau => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF89E" };
			public static FontIcon Cpanel => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF388" };
			public static FontIcon CreativeCommons => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF25E" };
			public static FontIcon CreativeCommonsBy => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4E7" };
			public static FontIcon CreativeCommonsNc => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4E8" };
			public static FontIcon CreativeCommonsNcEu => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4E9" };
			public static FontIcon CreativeCommonsNcJp => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4EA" };
			public static FontIcon CreativeCommonsNd => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4EB" };
			public static FontIcon CreativeCommonsPd => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4EC" };
			public static FontIcon CreativeCommonsPdAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4ED" };
			public static FontIcon CreativeCommonsRemix => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4EE" };
			public static FontIcon CreativeCommonsSa => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4EF" };
			public static FontIcon CreativeCommonsSampling => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F0" };
			public static FontIcon CreativeCommonsSamplingPlus => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F1" };
			public static FontIcon CreativeCommonsShare => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F2" };
			public static FontIcon CreativeCommonsZero => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F3" };
			public static FontIcon CriticalRole => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF6C9" };
			public static FontIcon Css3 => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF13C" };
			public static FontIcon Css3Alt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF38B" };
			public static FontIcon Cuttlefish => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF38C" };
			public static FontIcon Dailymotion => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE052" };
			/// <summary>
			/// The name order ignores letter case. That places DAndD after Dailymotion, because the
			/// lowercase comparison of dai against dan decides at the third letter; FirstOrder
			/// after Firstdraft follows the same rule.
			/// </summary>
			public static FontIcon DAndD => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF38D" };
			public static FontIcon DAndDBeyond => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF6CA" };
			public static FontIcon Dashcube => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF210" };
			public static FontIcon Deezer => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE077" };
			public static FontIcon Delicious => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A5" };
			public static FontIcon Deploydog => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF38E" };
			public static FontIcon Deskpro => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF38F" };
			public static FontIcon Dev => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF6CC" };
			public static FontIcon Deviantart => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1BD" };
			public static FontIcon Dhl => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF790" };
			public static FontIcon Diaspora => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF791" };
			public static FontIcon Digg => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A6" };
			public static FontIcon DigitalOcean => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF391" };
			public static FontIcon Discord => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF392" };
			public static FontIcon Discourse => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF393" };
			public static FontIcon Dochub => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF394" };
			public static FontIcon Docker => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF395" };
			public static FontIcon Draft2digital => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF396" };
			public static FontIcon Dribbble => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF17D" };
			public static FontIcon Dropbox => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF16B" };
			public static FontIcon Drupal => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A9" };
			public static FontIcon Dyalog => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF399" };
			public static FontIcon Earlybirds => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF39A" };
			public static FontIcon Ebay => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF4F4" };
			public static FontIcon Edge => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF282" };
			/// <summary>
			/// EdgeLegacy and Edge are two distinct properties with distinct symbols. Renaming or
			/// removing either breaks any code that reads it by name, since these are public
			/// members bound at compile time.
			/// </summary>
			public static FontIcon EdgeLegacy => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE078" };
			public static FontIcon Elementor => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF430" };
			public static FontIcon Ello => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF5F1" };
			public static FontIcon Ember => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF423" };
			public static FontIcon Empire => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1D1" };
			public static FontIcon Envira => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF299" };
			public static FontIcon Erlang => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF39D" };
			public static FontIcon Ethereum => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF42E" };
			public static FontIcon Etsy => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2D7" };
			public static FontIcon Evernote => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF839" };
			public static FontIcon Expeditedssl => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF23E" };
			/// <summary>
			/// Because each read produces a different instance, two reads are best compared for the
			/// same icon by their Font and Symbol values. Facebook and FacebookF share Font but
			/// differ in Symbol.
			/// </summary>
			public static FontIcon Facebook => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF09A" };
			public static FontIcon FacebookF => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF39E" };
			public static FontIcon FacebookMessenger => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF39F" };
			public static FontIcon FantasyFlightGames => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF6DC" };
			public static FontIcon Fedex => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF797" };
			public static FontIcon Fedora => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF798" };
			public static FontIcon Figma => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF799" };
			public static FontIcon Firefox => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF269" };
			public static FontIcon FirefoxBrowser => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE007" };
			public static FontIcon Firstdraft => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A1" };
			public static FontIcon FirstOrder => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2B0" };
			public static FontIcon FirstOrderAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50A" };
			public static FontIcon Flickr => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF16E" };
			public static FontIcon Flipboard => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF44D" };
			public static FontIcon Fly => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF417" };
			/// <summary>
			/// The Font value is the same enum member on every line in this class, so all these
			/// icons rely on the one brands font being available to whatever renders FontIcon. A
			/// Symbol paired with a different FontIconFont member would point into another font's
			/// private code points.
			/// </summary>
			public static FontIcon FontAwesome => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2B4" };
			public static FontIcon Fonticons => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF280" };
			public static FontIcon FonticonsFi => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A2" };
			public static FontIcon FortAwesome => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF286" };
			public static FontIcon FortAwesomeAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A3" };
			public static FontIcon Forumbee => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF211" };
			public static FontIcon Foursquare => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF180" };
			public static FontIcon Freebsd => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A4" };
			public static FontIcon FreeCodeCamp => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2C5" };
			public static FontIcon Fulcrum => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50B" };
			public static FontIcon GalacticRepublic => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50C" };
			public static FontIcon GalacticSenate => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF50D" };
			public static FontIcon GetPocket => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF265" };
			/// <summary>
			/// Gg and GgCircle, like the other base-and-variant pairs here, are adjacent because a
			/// longer name sorts directly after its prefix.
			/// </summary>
			public static FontIcon Gg => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF260" };
			public static FontIcon GgCircle => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF261" };
			public static FontIcon Git => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1D3" };
			public static FontIcon GitAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF841" };
			public static FontIcon Github => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF09B" };
			public static FontIcon GithubAlt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF113" };
			public static FontIcon Gitkraken => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A6" };
			public static FontIcon Gitlab => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF296" };
			public static FontIcon Gitter => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF426" };
			public static FontIcon Glide => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2A5" };
			public static FontIcon GlideG => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2A6" };
			public static FontIcon Gofore => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A7" };
			public static FontIcon Golang => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE40F" };
			public static FontIcon Goodreads => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A8" };
			public static FontIcon GoodreadsG => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3A9" };
			public static FontIcon Google => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1A0" };
			public static FontIcon GoogleDrive => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3AA" };
			public static FontIcon GooglePay => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE079" };
			public static FontIcon GooglePlay => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3AB" };
			/// <summary>
			/// Nothing in the getter checks that the code point has a glyph in the font. A wrong
			/// escape still compiles and still returns a FontIcon.
			/// </summary>
			public static FontIcon GooglePlus => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2B3" };
			public static FontIcon GooglePlusG => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF0D5" };
			public static FontIcon GoogleWallet => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1EE" };
			public static FontIcon Gratipay => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF184" };
			public static FontIcon Grav => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF2D6" };
			public static FontIcon Gripfire => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3AC" };
			public static FontIcon Grunt => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3AD" };
			public static FontIcon Guilded => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uE07E" };
			public static FontIcon Gulp => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF3AE" };
			/// <summary>
			/// A new entry must use a name not already declared in any partial declaration of
			/// Brands, because all declarations merge into one class and a duplicate property name
			/// is a compile error. HackerNews closes the alphabetical run in this declaration.
			/// </summary>
			public static FontIcon HackerNews => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Brands, Symbol = "\uF1D4" };
		}
	}
}

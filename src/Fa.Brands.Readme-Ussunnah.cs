/*
 * Exposes brand icons as static read-only properties, each returning a QuateRel.UI.FontIcon that
 * pairs the FontAwesome6Brands font with a single-character Symbol string selecting one glyph.
 * Callers read a value such as Fa.Brands.Slack and pass the object on to whichever UI code draws
 * FontIcon instances. The properties share no field, cache or static state, so they can be read in
 * any order, from any caller, without setup. Members are laid out in alphabetical order with case
 * ignored, which keeps a new entry easy to place and an existing one easy to find.
 */
namespace QuateRel
{
	public static partial class Fa
	{
		public static partial class Brands
		{
			/// <summary>
			/// The =&gt; body means a brand-new FontIcon is constructed on every read, not once:
			/// two reads of Readme yield two distinct objects, so any change a caller makes to one
			/// does not leak into the other or into later reads. Switching to a { get; } =
			/// initializer would hand every caller one shared instance and change that behaviour.
			/// </summary>
			public static QuateRel.UI.FontIcon Readme => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf4d5"
			};

			public static QuateRel.UI.FontIcon Rebel => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1d0"
			};

			/// <summary>
			/// Reddit, RedditAlien and SquareReddit are separate properties with separate code
			/// points; picking one is a visual choice, and they are not aliases of one glyph.
			/// </summary>
			public static QuateRel.UI.FontIcon Reddit => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1a1"
			};

			public static QuateRel.UI.FontIcon RedditAlien => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf281"
			};

			public static QuateRel.UI.FontIcon Redhat => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7bc"
			};

			public static QuateRel.UI.FontIcon RedRiver => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3e3"
			};

			public static QuateRel.UI.FontIcon Renren => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf18b"
			};

			public static QuateRel.UI.FontIcon Replyd => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3e6"
			};

			public static QuateRel.UI.FontIcon Researchgate => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf4f8"
			};

			public static QuateRel.UI.FontIcon Resolving => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3e7"
			};

			public static QuateRel.UI.FontIcon Rev => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf5b2"
			};

			public static QuateRel.UI.FontIcon Rocketchat => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3e8"
			};

			public static QuateRel.UI.FontIcon Rockrms => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3e9"
			};

			/// <summary>
			/// RProject sorts after Rockrms because the ordering compares letters without regard to
			/// case, so "rp" follows "ro"; keep that rule when inserting a new entry.
			/// </summary>
			public static QuateRel.UI.FontIcon RProject => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf4f7"
			};

			public static QuateRel.UI.FontIcon Rust => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue07a"
			};

			public static QuateRel.UI.FontIcon Safari => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf267"
			};

			public static QuateRel.UI.FontIcon Salesforce => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf83b"
			};

			public static QuateRel.UI.FontIcon Sass => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf41e"
			};

			public static QuateRel.UI.FontIcon Schlix => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3ea"
			};

			public static QuateRel.UI.FontIcon Screenpal => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue570"
			};

			public static QuateRel.UI.FontIcon Scribd => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf28a"
			};

			/// <summary>
			/// No property here returns null or leaves Symbol empty, so callers need no null check
			/// on the returned object or on the Font and Symbol values this class sets.
			/// </summary>
			public static QuateRel.UI.FontIcon Searchengin => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3eb"
			};

			public static QuateRel.UI.FontIcon Sellcast => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2da"
			};

			public static QuateRel.UI.FontIcon Sellsy => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf213"
			};

			public static QuateRel.UI.FontIcon Servicestack => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3ec"
			};

			public static QuateRel.UI.FontIcon Shirtsinbulk => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf214"
			};

			/// <summary>
			/// Each read allocates, so code that draws the same icon many times, for example inside
			/// a per-row or per-frame loop, can read the property once and reuse the local, as long
			/// as nothing mutates that shared object afterwards.
			/// </summary>
			public static QuateRel.UI.FontIcon Shopify => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue057"
			};

			public static QuateRel.UI.FontIcon Shopware => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf5b5"
			};

			public static QuateRel.UI.FontIcon Simplybuilt => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf215"
			};

			public static QuateRel.UI.FontIcon Sistrix => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3ee"
			};

			public static QuateRel.UI.FontIcon Sith => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf512"
			};

			public static QuateRel.UI.FontIcon Sitrox => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue44a"
			};

			public static QuateRel.UI.FontIcon Sketch => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7c6"
			};

			public static QuateRel.UI.FontIcon Skyatlas => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf216"
			};

			public static QuateRel.UI.FontIcon Skype => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf17e"
			};

			public static QuateRel.UI.FontIcon Slack => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf198"
			};

			public static QuateRel.UI.FontIcon Slideshare => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1e7"
			};

			/// <summary>
			/// Snapchat and SquareSnapchat use different code points and differ only in the glyph
			/// drawn; the Square prefix names a separate property, not a style flag applied to the
			/// base icon, since only Font and Symbol are set.
			/// </summary>
			public static QuateRel.UI.FontIcon Snapchat => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2ab"
			};

			public static QuateRel.UI.FontIcon Soundcloud => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1be"
			};

			public static QuateRel.UI.FontIcon Sourcetree => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7d3"
			};

			public static QuateRel.UI.FontIcon SpaceAwesome => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue5ac"
			};

			public static QuateRel.UI.FontIcon Speakap => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f3"
			};

			public static QuateRel.UI.FontIcon SpeakerDeck => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf83c"
			};

			public static QuateRel.UI.FontIcon Spotify => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1bc"
			};

			/// <summary>
			/// SquareBehance opens the run of Square-prefixed names; they sit together only because
			/// the alphabetical rule puts them there, and a square variant of an existing brand is
			/// added by giving it its own property with its own code point.
			/// </summary>
			public static QuateRel.UI.FontIcon SquareBehance => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1b5"
			};

			public static QuateRel.UI.FontIcon SquareDribbble => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf397"
			};

			public static QuateRel.UI.FontIcon SquareFacebook => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf082"
			};

			/// <summary>
			/// SquareFontAwesome and SquareFontAwesomeStroke hold different code points, so the
			/// longer name is its own glyph rather than SquareFontAwesome with an outline applied
			/// at draw time.
			/// </summary>
			public static QuateRel.UI.FontIcon SquareFontAwesome => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue5ad"
			};

			public static QuateRel.UI.FontIcon SquareFontAwesomeStroke => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf35c"
			};

			public static QuateRel.UI.FontIcon SquareGit => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1d2"
			};

			public static QuateRel.UI.FontIcon SquareGithub => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf092"
			};

			public static QuateRel.UI.FontIcon SquareGitlab => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue5ae"
			};

			public static QuateRel.UI.FontIcon SquareGooglePlus => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf0d4"
			};

			public static QuateRel.UI.FontIcon SquareHackerNews => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3af"
			};

			public static QuateRel.UI.FontIcon SquareInstagram => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue055"
			};

			public static QuateRel.UI.FontIcon SquareJs => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3b9"
			};

			public static QuateRel.UI.FontIcon SquareLastfm => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf203"
			};

			public static QuateRel.UI.FontIcon SquareOdnoklassniki => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf264"
			};

			public static QuateRel.UI.FontIcon SquarePiedPiper => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue01e"
			};

			public static QuateRel.UI.FontIcon SquarePinterest => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf0d3"
			};

			public static QuateRel.UI.FontIcon SquareReddit => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1a2"
			};

			public static QuateRel.UI.FontIcon SquareSnapchat => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2ad"
			};

			/// <summary>
			/// Squarespace is one word with a lowercase s, not a Square-prefixed name; it lands
			/// between SquareSnapchat and SquareSteam only because the ordering ignores case,
			/// comparing "squaresp" with "squaresn" and "squarest".
			/// </summary>
			public static QuateRel.UI.FontIcon Squarespace => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf5be"
			};

			/// <summary>
			/// SquareSteam, Steam and SteamSymbol are three properties with three code points, and
			/// they sit apart in the listing because Square-prefixed names sort under "sq"; search
			/// the whole class when checking whether a brand already has an entry.
			/// </summary>
			public static QuateRel.UI.FontIcon SquareSteam => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1b7"
			};

			public static QuateRel.UI.FontIcon SquareTumblr => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf174"
			};

			public static QuateRel.UI.FontIcon SquareTwitter => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf081"
			};

			public static QuateRel.UI.FontIcon SquareViadeo => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2aa"
			};

			public static QuateRel.UI.FontIcon SquareVimeo => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf194"
			};

			public static QuateRel.UI.FontIcon SquareWhatsapp => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf40c"
			};

			public static QuateRel.UI.FontIcon SquareXing => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf169"
			};

			public static QuateRel.UI.FontIcon SquareYoutube => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf431"
			};

			/// <summary>
			/// StackExchange, StackOverflow and Stackpath sort as e, o, p after the shared "stack",
			/// again ignoring the capital letter in the middle of the first two.
			/// </summary>
			public static QuateRel.UI.FontIcon StackExchange => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf18d"
			};

			public static QuateRel.UI.FontIcon StackOverflow => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf16c"
			};

			public static QuateRel.UI.FontIcon Stackpath => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf842"
			};

			public static QuateRel.UI.FontIcon Staylinked => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f5"
			};

			public static QuateRel.UI.FontIcon Steam => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1b6"
			};

			public static QuateRel.UI.FontIcon SteamSymbol => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f6"
			};

			public static QuateRel.UI.FontIcon StickerMule => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f7"
			};

			public static QuateRel.UI.FontIcon Strava => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf428"
			};

			/// <summary>
			/// StripeS has a code point of its own, so it is a separate glyph from Stripe; as with
			/// every property here, renaming it breaks each call site that reads it by name.
			/// </summary>
			public static QuateRel.UI.FontIcon Stripe => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf429"
			};

			public static QuateRel.UI.FontIcon StripeS => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf42a"
			};

			public static QuateRel.UI.FontIcon Studiovinari => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f8"
			};

			public static QuateRel.UI.FontIcon Stumbleupon => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1a4"
			};

			/// <summary>
			/// StumbleuponCircle's code point is one below Stumbleupon's, but no rule derives one
			/// from the other: Twitter and SquareTwitter, for instance, are far apart, so each
			/// value must be copied from the font's own glyph table.
			/// </summary>
			public static QuateRel.UI.FontIcon StumbleuponCircle => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1a3"
			};

			public static QuateRel.UI.FontIcon Superpowers => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2dd"
			};

			public static QuateRel.UI.FontIcon Supple => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf3f9"
			};

			public static QuateRel.UI.FontIcon Suse => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7d6"
			};

			public static QuateRel.UI.FontIcon Swift => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf8e1"
			};

			public static QuateRel.UI.FontIcon Symfony => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf83d"
			};

			public static QuateRel.UI.FontIcon Teamspeak => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf4f9"
			};

			public static QuateRel.UI.FontIcon Telegram => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2c6"
			};

			public static QuateRel.UI.FontIcon TencentWeibo => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1d5"
			};

			public static QuateRel.UI.FontIcon Themeco => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf5c6"
			};

			public static QuateRel.UI.FontIcon Themeisle => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf2b2"
			};

			/// <summary>
			/// TheRedYeti follows Themeisle because comparison ignores case: after the shared
			/// "the", "r" sorts after "m".
			/// </summary>
			public static QuateRel.UI.FontIcon TheRedYeti => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf69d"
			};

			public static QuateRel.UI.FontIcon ThinkPeaks => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf731"
			};

			public static QuateRel.UI.FontIcon Tiktok => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue07b"
			};

			public static QuateRel.UI.FontIcon TradeFederation => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf513"
			};

			public static QuateRel.UI.FontIcon Trello => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf181"
			};

			public static QuateRel.UI.FontIcon Tumblr => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf173"
			};

			public static QuateRel.UI.FontIcon Twitch => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf1e8"
			};

			public static QuateRel.UI.FontIcon Twitter => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf099"
			};

			/// <summary>
			/// Typo3 shows that digits may appear in a member name; C# allows them anywhere except
			/// the first character, so a brand name starting with a digit would need a leading
			/// letter or underscore.
			/// </summary>
			public static QuateRel.UI.FontIcon Typo3 => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf42b"
			};

			public static QuateRel.UI.FontIcon Uber => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf402"
			};

			public static QuateRel.UI.FontIcon Ubuntu => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7df"
			};

			public static QuateRel.UI.FontIcon Uikit => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf403"
			};

			public static QuateRel.UI.FontIcon Umbraco => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf8e8"
			};

			public static QuateRel.UI.FontIcon Uncharted => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue084"
			};

			public static QuateRel.UI.FontIcon Uniregistry => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf404"
			};

			public static QuateRel.UI.FontIcon Unity => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue049"
			};

			public static QuateRel.UI.FontIcon Unsplash => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\ue07c"
			};

			public static QuateRel.UI.FontIcon Untappd => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf405"
			};

			/// <summary>
			/// Ups, Usb and Usps are written with only the first letter capitalised, like every
			/// other single-word member; call sites must use this exact casing since C# names are
			/// case-sensitive.
			/// </summary>
			public static QuateRel.UI.FontIcon Ups => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7e0"
			};

			public static QuateRel.UI.FontIcon Usb => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf287"
			};

			public static QuateRel.UI.FontIcon Usps => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf7e1"
			};

			/// <summary>
			/// Ussunnah is the last entry in this alphabetical run; a new name that sorts after it
			/// is appended below it, just above the closing brace of Brands.
			/// </summary>
			public static QuateRel.UI.FontIcon Ussunnah => new QuateRel.UI.FontIcon
			{
				Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Brands,
				Symbol = "\uf407"
			};
		}
	}
}

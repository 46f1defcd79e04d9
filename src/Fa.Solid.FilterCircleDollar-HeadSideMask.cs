/*
 * Exposes a catalogue of named icons as static read-only properties, each of which builds a new
 * FontIcon pairing the FontAwesome6Solid font value with a one-character Symbol string. Callers
 * reach an icon through the nested path Fa.Solid.Name and receive the object that getter just
 * created. Nothing is cached or shared, so every read allocates a new icon and two reads of the
 * same property give two separate objects. The members run in case-insensitive alphabetical order
 * from FilterCircleDollar to HeadSideMask, the same span the file name gives.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel
{
	public static partial class Fa
	{
		public static partial class Solid
		{
			/// <summary>
			/// The getter body runs on every access. It calls FontIcon's parameterless constructor
			/// and then assigns Font and Symbol through the object initializer, so a caller that
			/// changes the returned icon changes only its own object and never what later reads of
			/// this property return.
			/// </summary>
			public static FontIcon FilterCircleDollar { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF662" } ; }
			public static FontIcon FilterCircleXmark { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE17B" } ; }
			/// <summary>
			/// The order ignores case. Comparing filtercirclexmark with fingerprint, the fourth
			/// letter decides: l comes before n, so Fingerprint follows the Filter entries.
			/// </summary>
			public static FontIcon Fingerprint { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF577" } ; }
			/// <summary>
			/// Fire sorts ahead of FireBurner because a name that is a prefix of another comes
			/// first. Keeping this order when inserting puts a duplicate name next to its twin,
			/// where it is easy to see before the compiler rejects it.
			/// </summary>
			public static FontIcon Fire { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF06D" } ; }
			public static FontIcon FireBurner { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F1" } ; }
			public static FontIcon FireExtinguisher { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF134" } ; }
			public static FontIcon FireFlameCurved { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7E4" } ; }
			public static FontIcon FireFlameSimple { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF46A" } ; }
			public static FontIcon Fish { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF578" } ; }
			public static FontIcon FishFins { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F2" } ; }
			public static FontIcon Flag { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF024" } ; }
			public static FontIcon FlagCheckered { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF11E" } ; }
			public static FontIcon FlagUsa { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF74D" } ; }
			public static FontIcon Flask { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C3" } ; }
			public static FontIcon FlaskVial { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F3" } ; }
			/// <summary>
			/// FloppyDisk precedes FlorinSign because the fifth letters differ, p before r, once
			/// case is ignored.
			/// </summary>
			public static FontIcon FloppyDisk { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C7" } ; }
			public static FontIcon FlorinSign { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE184" } ; }
			/// <summary>
			/// Folder opens the run of Folder-prefixed entries, which follow it in order: Closed,
			/// Minus, Open, Plus, Tree.
			/// </summary>
			public static FontIcon Folder { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF07B" } ; }
			public static FontIcon FolderClosed { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE185" } ; }
			public static FontIcon FolderMinus { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF65D" } ; }
			public static FontIcon FolderOpen { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF07C" } ; }
			public static FontIcon FolderPlus { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF65E" } ; }
			public static FontIcon FolderTree { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF802" } ; }
			/// <summary>
			/// A property named Font inside Solid does not clash with the Font assignment in its
			/// own initializer. Inside an object initializer, the name on the left binds to a
			/// member of the object being created, so it means FontIcon's member there and not
			/// Solid.Font.
			/// </summary>
			public static FontIcon Font { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF031" } ; }
			public static FontIcon FontAwesome { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2B4" } ; }
			/// <summary>
			/// Football sits after FontAwesome because, at the fourth letter, n comes before o.
			/// </summary>
			public static FontIcon Football { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF44E" } ; }
			public static FontIcon Forward { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF04E" } ; }
			public static FontIcon ForwardFast { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF050" } ; }
			public static FontIcon ForwardStep { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF051" } ; }
			public static FontIcon FrancSign { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE18F" } ; }
			public static FontIcon Frog { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF52E" } ; }
			/// <summary>
			/// Futbol and Football are independent members with different Symbol strings, so
			/// editing one leaves the other unchanged.
			/// </summary>
			public static FontIcon Futbol { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1E3" } ; }
			public static FontIcon G { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "G" } ; }
			public static FontIcon Gamepad { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF11B" } ; }
			public static FontIcon GasPump { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF52F" } ; }
			public static FontIcon Gauge { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF624" } ; }
			public static FontIcon GaugeHigh { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF625" } ; }
			public static FontIcon GaugeSimple { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF629" } ; }
			public static FontIcon GaugeSimpleHigh { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF62A" } ; }
			public static FontIcon Gavel { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0E3" } ; }
			/// <summary>
			/// Gear and Gears are separate properties, each building its own icon with its own
			/// Symbol value.
			/// </summary>
			public static FontIcon Gear { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF013" } ; }
			public static FontIcon Gears { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF085" } ; }
			public static FontIcon Gem { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF3A5" } ; }
			public static FontIcon Genderless { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF22D" } ; }
			public static FontIcon Ghost { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6E2" } ; }
			public static FontIcon Gift { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF06B" } ; }
			public static FontIcon Gifts { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF79C" } ; }
			public static FontIcon Glasses { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF530" } ; }
			/// <summary>
			/// This entry shows that ordering ignores case. In ordinal order the capital W of
			/// GlassWater would sort before the lowercase e of Glasses. Lowercased, glasses and
			/// glasswater differ at the sixth letter, e before w, so Glasses comes first.
			/// </summary>
			public static FontIcon GlassWater { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F4" } ; }
			public static FontIcon GlassWaterDroplet { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F5" } ; }
			public static FontIcon Globe { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0AC" } ; }
			public static FontIcon GolfBallTee { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF450" } ; }
			public static FontIcon Gopuram { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF664" } ; }
			public static FontIcon GraduationCap { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF19D" } ; }
			/// <summary>
			/// The greater-than sign needs no escaping inside a C# string literal, so Symbol here
			/// is the one-character string holding it.
			/// </summary>
			public static FontIcon GreaterThan { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = ">" } ; }
			public static FontIcon GreaterThanEqual { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF532" } ; }
			public static FontIcon Grip { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58D" } ; }
			public static FontIcon GripLines { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7A4" } ; }
			public static FontIcon GripLinesVertical { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7A5" } ; }
			public static FontIcon GripVertical { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58E" } ; }
			public static FontIcon GroupArrowsRotate { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F6" } ; }
			public static FontIcon GuaraniSign { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE19A" } ; }
			public static FontIcon Guitar { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7A6" } ; }
			public static FontIcon Gun { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE19B" } ; }
			/// <summary>
			/// As with G, the Symbol is the plain letter H; only the property name and this string
			/// set it apart from its neighbours.
			/// </summary>
			public static FontIcon H { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "H" } ; }
			public static FontIcon Hammer { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6E3" } ; }
			public static FontIcon Hamsa { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF665" } ; }
			public static FontIcon Hand { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF256" } ; }
			public static FontIcon HandBackFist { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF255" } ; }
			public static FontIcon Handcuffs { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F8" } ; }
			public static FontIcon HandDots { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF461" } ; }
			public static FontIcon HandFist { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6DE" } ; }
			public static FontIcon HandHolding { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4BD" } ; }
			public static FontIcon HandHoldingDollar { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4C0" } ; }
			public static FontIcon HandHoldingDroplet { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4C1" } ; }
			public static FontIcon HandHoldingHand { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F7" } ; }
			public static FontIcon HandHoldingHeart { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4BE" } ; }
			public static FontIcon HandHoldingMedical { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE05C" } ; }
			public static FontIcon HandLizard { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF258" } ; }
			public static FontIcon HandMiddleFinger { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF806" } ; }
			public static FontIcon HandPeace { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF25B" } ; }
			public static FontIcon HandPointDown { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A7" } ; }
			public static FontIcon HandPointer { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF25A" } ; }
			public static FontIcon HandPointLeft { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A5" } ; }
			public static FontIcon HandPointRight { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A4" } ; }
			public static FontIcon HandPointUp { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A6" } ; }
			/// <summary>
			/// Hands follows HandPointUp because, lowercased, handpointup and hands differ at the
			/// fifth letter, p before s. The names that continue the hands prefix come after it.
			/// </summary>
			public static FontIcon Hands { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A7" } ; }
			public static FontIcon HandsAslInterpreting { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A3" } ; }
			public static FontIcon HandsBound { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F9" } ; }
			public static FontIcon HandsBubbles { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE05E" } ; }
			/// <summary>
			/// HandScissors sits between HandsBubbles and HandsClapping. Lowercased, handscissors
			/// beats handsbubbles at the sixth letter (c after b), and loses to handsclapping at
			/// the seventh (i before l).
			/// </summary>
			public static FontIcon HandScissors { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF257" } ; }
			public static FontIcon HandsClapping { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE1A8" } ; }
			public static FontIcon Handshake { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2B5" } ; }
			public static FontIcon HandshakeAngle { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4C4" } ; }
			public static FontIcon HandshakeSimple { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4C6" } ; }
			public static FontIcon HandshakeSimpleSlash { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE05F" } ; }
			public static FontIcon HandshakeSlash { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE060" } ; }
			/// <summary>
			/// HandsHolding comes after HandshakeSlash because, ignoring case, the sixth letters
			/// are o and h, and h comes first.
			/// </summary>
			public static FontIcon HandsHolding { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4C2" } ; }
			public static FontIcon HandsHoldingChild { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4FA" } ; }
			public static FontIcon HandsHoldingCircle { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4FB" } ; }
			public static FontIcon HandSparkles { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE05D" } ; }
			public static FontIcon HandSpock { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF259" } ; }
			/// <summary>
			/// HandsPraying ends the hands run after HandSpock, since lowercased handspo comes
			/// before handspr.
			/// </summary>
			public static FontIcon HandsPraying { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF684" } ; }
			public static FontIcon Hanukiah { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6E6" } ; }
			public static FontIcon HardDrive { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A0" } ; }
			/// <summary>
			/// The number sign is another literal, unescaped Symbol. It has no special meaning
			/// inside a C# string literal, so the string is exactly that one character.
			/// </summary>
			public static FontIcon Hashtag { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "#" } ; }
			public static FontIcon HatCowboy { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF8C0" } ; }
			public static FontIcon HatCowboySide { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF8C1" } ; }
			public static FontIcon HatWizard { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6E8" } ; }
			public static FontIcon Heading { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1DC" } ; }
			public static FontIcon Headphones { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF025" } ; }
			public static FontIcon HeadphonesSimple { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58F" } ; }
			public static FontIcon Headset { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF590" } ; }
			/// <summary>
			/// HeadSideCough follows Headset because headset and headside differ at the sixth
			/// letter, e before i.
			/// </summary>
			public static FontIcon HeadSideCough { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE061" } ; }
			public static FontIcon HeadSideCoughSlash { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE062" } ; }
			/// <summary>
			/// HeadSideMask is the last entry in this class and closes the alphabetical run at the
			/// end named in the file name.
			/// </summary>
			public static FontIcon HeadSideMask { get => new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE063" } ; }
		}
	}
}

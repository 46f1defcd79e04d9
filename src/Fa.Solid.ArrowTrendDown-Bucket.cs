/*
 * Exposes a catalogue of ready-made icons as static read-only properties under Fa.Solid. Each
 * property builds a FontIcon that pairs the FontAwesome6Solid font with a one-character Symbol
 * string. Nothing is stored: every body is an expression that builds its result on each read, so
 * there is no shared state and no call order to respect. Callers reach an icon by name, for
 * example Fa.Solid.Bell, and can adjust what they get back without affecting any other caller. The
 * properties run in case-insensitive alphabetical order from ArrowTrendDown to Bucket, matching
 * the range in the file name.
 */
using QuateRel.UI;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// This is an expression-bodied getter with a target-typed new(), so the constructed
            /// type comes from the declared FontIcon return type. The object initializer runs again
            /// on every read, so two reads give two independently built icons. The property has no
            /// setter, so callers cannot replace the entry, only alter the copy they receive.
            /// </summary>
            public static FontIcon ArrowTrendDown => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE097"
            };

            public static FontIcon ArrowTrendUp => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE098"
            };

            /// <summary>
            /// Font is set to the same FontIconFont member in every property of Solid, so Symbol
            /// alone tells one icon from another.
            /// </summary>
            public static FontIcon ArrowTurnDown => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF149"
            };

            public static FontIcon ArrowTurnUp => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF148"
            };

            /// <summary>
            /// Entries are ordered with case ignored, and digits sort before letters. That is why
            /// ArrowUp comes first, then ArrowUp19 and ArrowUp91, and only then ArrowUpAZ; a new
            /// name should be slotted by the same rule so it can be found by scanning.
            /// </summary>
            public static FontIcon ArrowUp => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF062"
            };

            public static FontIcon ArrowUp19 => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF163"
            };

            public static FontIcon ArrowUp91 => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF887"
            };

            public static FontIcon ArrowUpAZ => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF15E"
            };

            public static FontIcon ArrowUpFromBracket => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE09A"
            };

            public static FontIcon ArrowUpFromGroundWater => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4B5"
            };

            public static FontIcon ArrowUpFromWaterPump => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4B6"
            };

            public static FontIcon ArrowUpLong => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF176"
            };

            public static FontIcon ArrowUpRightDots => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4B7"
            };

            public static FontIcon ArrowUpRightFromSquare => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF08E"
            };

            public static FontIcon ArrowUpShortWide => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF885"
            };

            public static FontIcon ArrowUpWideShort => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF161"
            };

            public static FontIcon ArrowUpZA => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF882"
            };

            public static FontIcon Asterisk => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "*"
            };

            /// <summary>
            /// The literal "@" gives a Symbol of Length 1, just as the escaped entries do, so code
            /// that reads Symbol needs no special case for these printable ones.
            /// </summary>
            public static FontIcon At => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "@"
            };

            public static FontIcon Atom => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF5D2"
            };

            public static FontIcon AudioDescription => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF29E"
            };

            public static FontIcon AustralSign => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE0A9"
            };

            public static FontIcon Award => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF559"
            };

            public static FontIcon B => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "B"
            };

            public static FontIcon Baby => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF77C"
            };

            public static FontIcon BabyCarriage => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF77D"
            };

            public static FontIcon Backward => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF04A"
            };

            public static FontIcon BackwardFast => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF049"
            };

            public static FontIcon BackwardStep => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF048"
            };

            /// <summary>
            /// The line break after =&gt; is layout only. The getter still returns a freshly built
            /// icon on each read, exactly like its neighbours.
            /// </summary>
            public static FontIcon Bacon =>
            new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7E5"
            };

            public static FontIcon Bacteria => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE059"
            };

            public static FontIcon Bacterium => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE05A"
            };

            public static FontIcon BagShopping => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF290"
            };

            public static FontIcon Bahai => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF666"
            };

            public static FontIcon BahtSign => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE0AC"
            };

            public static FontIcon Ban => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF05E"
            };

            public static FontIcon Bandage => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF462"
            };

            public static FontIcon BangladeshiTakaSign => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE2E6"
            };

            public static FontIcon BanSmoking => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF54D"
            };

            public static FontIcon Barcode => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF02A"
            };

            public static FontIcon Bars => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0C9"
            };

            public static FontIcon BarsProgress => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF828"
            };

            public static FontIcon BarsStaggered => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF550"
            };

            public static FontIcon Baseball => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF433"
            };

            public static FontIcon BaseballBatBall => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF432"
            };

            public static FontIcon Basketball => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF434"
            };

            public static FontIcon BasketShopping => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF291"
            };

            public static FontIcon Bath => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2CD"
            };

            /// <summary>
            /// The Battery entries follow name order (Empty, Full, Half, Quarter, ThreeQuarters),
            /// not fill level. Anything that needs them ranked by charge has to choose them
            /// explicitly rather than rely on declaration order.
            /// </summary>
            public static FontIcon BatteryEmpty => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF244"
            };

            public static FontIcon BatteryFull => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF240"
            };

            public static FontIcon BatteryHalf => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF242"
            };

            public static FontIcon BatteryQuarter => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF243"
            };

            public static FontIcon BatteryThreeQuarters => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF241"
            };

            public static FontIcon Bed => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF236"
            };

            public static FontIcon BedPulse => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF487"
            };

            public static FontIcon BeerMugEmpty => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0FC"
            };

            public static FontIcon Bell => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0F3"
            };

            public static FontIcon BellConcierge => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF562"
            };

            public static FontIcon BellSlash => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1F6"
            };

            public static FontIcon BezierCurve => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF55B"
            };

            public static FontIcon Bicycle => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF206"
            };

            public static FontIcon Binoculars => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1E5"
            };

            public static FontIcon Biohazard => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF780"
            };

            public static FontIcon BitcoinSign => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE0B4"
            };

            public static FontIcon Blender => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF517"
            };

            public static FontIcon BlenderPhone => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF6B6"
            };

            public static FontIcon Blog => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF781"
            };

            public static FontIcon Bold => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF032"
            };

            public static FontIcon Bolt => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0E7"
            };

            public static FontIcon BoltLightning => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE0B7"
            };

            public static FontIcon Bomb => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1E2"
            };

            public static FontIcon Bone => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF5D7"
            };

            public static FontIcon Bong => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF55C"
            };

            public static FontIcon Book => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF02D"
            };

            public static FontIcon BookAtlas => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF558"
            };

            public static FontIcon BookBible => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF647"
            };

            public static FontIcon BookBookmark => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE0BB"
            };

            public static FontIcon BookJournalWhills => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF66A"
            };

            /// <summary>
            /// Bookmark sits between BookJournalWhills and BookMedical only because case is
            /// ignored: "bookj" &lt; "bookma" &lt; "bookme". Under an ordinal comparison the
            /// lowercase 'm' sorts after every uppercase letter, which would push Bookmark past
            /// BookTanakh.
            /// </summary>
            public static FontIcon Bookmark => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF02E"
            };

            public static FontIcon BookMedical => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7E6"
            };

            public static FontIcon BookOpen => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF518"
            };

            public static FontIcon BookOpenReader => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF5DA"
            };

            public static FontIcon BookQuran => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF687"
            };

            public static FontIcon BookSkull => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF6B7"
            };

            public static FontIcon BookTanakh => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF827"
            };

            public static FontIcon BorderAll => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF84C"
            };

            public static FontIcon BorderNone => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF850"
            };

            public static FontIcon BorderTopLeft => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF853"
            };

            public static FontIcon BoreHole => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C3"
            };

            public static FontIcon BottleDroplet => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C4"
            };

            public static FontIcon BottleWater => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C5"
            };

            public static FontIcon BowlFood => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C6"
            };

            public static FontIcon BowlingBall => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF436"
            };

            public static FontIcon BowlRice => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE2EB"
            };

            public static FontIcon Box => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF466"
            };

            public static FontIcon BoxArchive => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF187"
            };

            /// <summary>
            /// BoxesPacking and BoxesStacked come before BoxOpen because, once case is ignored, 'e'
            /// sorts before 'o' at the fourth character.
            /// </summary>
            public static FontIcon BoxesPacking => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C7"
            };

            public static FontIcon BoxesStacked => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF468"
            };

            public static FontIcon BoxOpen => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF49E"
            };

            public static FontIcon BoxTissue => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE05B"
            };

            public static FontIcon Braille => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2A1"
            };

            public static FontIcon Brain => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF5DC"
            };

            public static FontIcon BrazilianRealSign => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE46C"
            };

            public static FontIcon BreadSlice => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7EC"
            };

            public static FontIcon Bridge => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C8"
            };

            public static FontIcon BridgeCircleCheck => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4C9"
            };

            public static FontIcon BridgeCircleExclamation => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4CA"
            };

            public static FontIcon BridgeCircleXmark => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4CB"
            };

            /// <summary>
            /// The blank line inside the initializer has no effect. Font and Symbol are still
            /// assigned in the same order as in every other entry.
            /// </summary>
            public static FontIcon BridgeLock => new()
            {

                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4CC"
            };

            public static FontIcon BridgeWater => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4CE"
            };

            public static FontIcon Briefcase => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0B1"
            };

            public static FontIcon BriefcaseMedical => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF469"
            };

            public static FontIcon Broom => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF51A"
            };

            public static FontIcon BroomBall => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF458"
            };

            public static FontIcon Brush => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF55D"
            };

            /// <summary>
            /// Bucket is the last name in this alphabetical range, so a new name that sorts after
            /// it belongs below it. Fa and Solid are partial, so all their declarations share one
            /// member set, and a second getter named like an existing one in Fa.Solid would not
            /// compile.
            /// </summary>
            public static FontIcon Bucket => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4CF"
            };
        }
    }
}

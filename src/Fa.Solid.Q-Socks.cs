/*
 * Supplies a catalogue of ready-made icon descriptors: each static property under Fa.Solid builds
 * and returns a fresh FontIcon whose Font is FontAwesome6Solid and whose Symbol is a single
 * character picking one glyph in that font. No state is shared between the properties and nothing
 * is cached, so every read runs the object initializer again and gives the caller its own
 * instance. The properties run in case-insensitive alphabetical order of their names, from Q
 * through Socks, and that order decides where a new entry belongs. Most symbols are Unicode
 * private-use code points written as escapes, while the letter and punctuation icons use the plain
 * character.
 */
using QuateRel.UI;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// Expression-bodied getter with a target-typed new(): the type FontIcon comes from the
            /// property's declared type, and the initializer runs again on every access. Two reads
            /// of Fa.Solid.Q therefore yield two separate objects, so any later change a caller
            /// makes to its instance stays with that instance. Q is one of the letter icons, whose
            /// Symbol is the literal capital letter instead of an escape.
            /// </summary>
            public static FontIcon Q
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "Q",
            };
            public static FontIcon Qrcode
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF029",
            };
            /// <summary>
            /// Plain '?' rather than an escape: the punctuation and letter icons in this list store
            /// the ordinary ASCII character, and the font chosen beside it decides what shape is
            /// drawn for that character.
            /// </summary>
            public static FontIcon Question
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "?",
            };
            /// <summary>
            /// QuoteLeft and QuoteRight sit on adjacent code points, F10D and F10E. When adding a
            /// paired glyph, both the property name and its escape must be typed in by hand,
            /// because nothing in this code checks that a name matches its code point.
            /// </summary>
            public static FontIcon QuoteLeft
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF10D",
            };
            public static FontIcon QuoteRight
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF10E",
            };
            /// <summary>
            /// R opens the R section of the alphabetical run, just as Q and S open theirs, and all
            /// three use the literal capital letter as the symbol.
            /// </summary>
            public static FontIcon R
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "R",
            };
            public static FontIcon Radiation
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7B9",
            };
            public static FontIcon Radio
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF8D7",
            };
            public static FontIcon Rainbow
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF75B",
            };
            /// <summary>
            /// The escapes fall in two bands, E0xx–E5xx and F0xx–F8xx, both inside the private-use
            /// range. Ordering follows the property name, not the code point, so RankingStar (E561)
            /// sits between Rainbow (F75B) and Receipt (F543).
            /// </summary>
            public static FontIcon RankingStar
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE561",
            };
            public static FontIcon Receipt
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF543",
            };
            public static FontIcon RecordVinyl
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF8D9",
            };
            public static FontIcon RectangleAd
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF641",
            };
            /// <summary>
            /// Names with a shared prefix are kept together by the alphabetical order, giving
            /// RectangleAd, RectangleList, RectangleXmark in that sequence.
            /// </summary>
            public static FontIcon RectangleList
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF022",
            };
            public static FontIcon RectangleXmark
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF410",
            };
            public static FontIcon Recycle
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1B8",
            };
            /// <summary>
            /// C# rejects a second property with the same name in this class, so an alias for an
            /// existing glyph would need a new name and would repeat that glyph's escape in its own
            /// initializer.
            /// </summary>
            public static FontIcon Registered
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF25D",
            };
            public static FontIcon Repeat
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF363",
            };
            public static FontIcon Reply
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF3E5",
            };
            public static FontIcon ReplyAll
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF122",
            };
            public static FontIcon Republican
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF75E",
            };
            public static FontIcon Restroom
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7BD",
            };
            public static FontIcon Retweet
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF079",
            };
            public static FontIcon Ribbon
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF4D6",
            };
            /// <summary>
            /// RightFromBracket (F2F5) and RightToBracket (F2F6) use neighbouring code points but
            /// are not neighbours in the list, because RightLeft and RightLong sort between them.
            /// </summary>
            public static FontIcon RightFromBracket
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2F5",
            };
            public static FontIcon RightLeft
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF362",
            };
            public static FontIcon RightLong
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF30B",
            };
            public static FontIcon RightToBracket
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2F6",
            };
            public static FontIcon Ring
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF70B",
            };
            public static FontIcon Road
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF018",
            };
            /// <summary>
            /// RoadBarrier through RoadSpikes use consecutive escapes E562 to E568, and the
            /// Road-prefixed names also sort together. A new Road entry is therefore placed by its
            /// name within this block, and its code point need not continue the sequence.
            /// </summary>
            public static FontIcon RoadBarrier
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE562",
            };
            public static FontIcon RoadBridge
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE563",
            };
            public static FontIcon RoadCircleCheck
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE564",
            };
            public static FontIcon RoadCircleExclamation
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE565",
            };
            public static FontIcon RoadCircleXmark
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE566",
            };
            public static FontIcon RoadLock
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE567",
            };
            public static FontIcon RoadSpikes
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE568",
            };
            public static FontIcon Robot
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF544",
            };
            public static FontIcon Rocket
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF135",
            };
            /// <summary>
            /// Rotate, RotateLeft and RotateRight each construct their own object with the same
            /// Font value. Because the font is repeated in every initializer rather than shared,
            /// moving this set to a different font means editing each property one by one.
            /// </summary>
            public static FontIcon Rotate
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2F1",
            };
            public static FontIcon RotateLeft
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2EA",
            };
            public static FontIcon RotateRight
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2F9",
            };
            public static FontIcon Route
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF4D7",
            };
            public static FontIcon Rss
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF09E",
            };
            /// <summary>
            /// Currency icons are spread through the list by name (RubleSign, RupeeSign,
            /// RupiahSign, SackDollar, ShekelSign) rather than gathered in one group, so a new
            /// currency icon is placed by its name like any other.
            /// </summary>
            public static FontIcon RubleSign
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF158",
            };
            public static FontIcon Rug
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE569",
            };
            /// <summary>
            /// Ruler, RulerCombined, RulerHorizontal and RulerVertical take consecutive escapes
            /// F545 to F548 and also consecutive places in the list. This is one of the few spans
            /// where name order and code-point order agree.
            /// </summary>
            public static FontIcon Ruler
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF545",
            };
            public static FontIcon RulerCombined
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF546",
            };
            public static FontIcon RulerHorizontal
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF547",
            };
            public static FontIcon RulerVertical
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF548",
            };
            public static FontIcon RupeeSign
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF156",
            };
            public static FontIcon RupiahSign
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE23D",
            };
            /// <summary>
            /// S opens the S section. As with Q and R, its symbol is the plain capital letter, not
            /// a private-use escape.
            /// </summary>
            public static FontIcon S
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "S",
            };
            public static FontIcon SackDollar
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF81D",
            };
            public static FontIcon SackXmark
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56A",
            };
            public static FontIcon Sailboat
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE445",
            };
            public static FontIcon Satellite
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7BF",
            };
            public static FontIcon SatelliteDish
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7C0",
            };
            public static FontIcon ScaleBalanced
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF24E",
            };
            /// <summary>
            /// ScaleUnbalanced and ScaleUnbalancedFlip differ only by the Flip suffix and by one
            /// code point (F515, F516). Each is a separate property, since nothing in this code
            /// derives one icon from another.
            /// </summary>
            public static FontIcon ScaleUnbalanced
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF515",
            };
            public static FontIcon ScaleUnbalancedFlip
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF516",
            };
            public static FontIcon School
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF549",
            };
            /// <summary>
            /// SackXmark (E56A) and the SchoolCircleCheck to SchoolLock group (E56B to E56F) carry
            /// consecutive escapes. Yet Sailboat, Satellite, the Scale entries and School (F549)
            /// fall between them, because name order decides placement.
            /// </summary>
            public static FontIcon SchoolCircleCheck
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56B",
            };
            public static FontIcon SchoolCircleExclamation
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56C",
            };
            public static FontIcon SchoolCircleXmark
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56D",
            };
            public static FontIcon SchoolFlag
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56E",
            };
            public static FontIcon SchoolLock
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE56F",
            };
            public static FontIcon Scissors
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0C4",
            };
            public static FontIcon Screwdriver
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF54A",
            };
            public static FontIcon ScrewdriverWrench
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7D9",
            };
            public static FontIcon Scroll
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF70E",
            };
            public static FontIcon ScrollTorah
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF6A0",
            };
            /// <summary>
            /// SdCard sorts after ScrollTorah because the comparison ignores case and works letter
            /// by letter: 'Sd' follows 'Sc' on the second letter.
            /// </summary>
            public static FontIcon SdCard
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7C2",
            };
            public static FontIcon Section
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE447",
            };
            public static FontIcon Seedling
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF4D8",
            };
            public static FontIcon Server
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF233",
            };
            public static FontIcon Shapes
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF61F",
            };
            /// <summary>
            /// Share, ShareFromSquare and ShareNodes show the prefix rule: a shorter name that is a
            /// prefix of the others comes first.
            /// </summary>
            public static FontIcon Share
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF064",
            };
            public static FontIcon ShareFromSquare
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF14D",
            };
            public static FontIcon ShareNodes
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1E0",
            };
            public static FontIcon SheetPlastic
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE571",
            };
            public static FontIcon ShekelSign
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF20B",
            };
            /// <summary>
            /// Six Shield entries follow one another. ShieldHalved (F3ED) and ShieldVirus (E06C)
            /// interrupt the E572–E574 run of ShieldCat, ShieldDog and ShieldHeart, again because
            /// placement follows the name.
            /// </summary>
            public static FontIcon Shield
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF132",
            };
            public static FontIcon ShieldCat
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE572",
            };
            public static FontIcon ShieldDog
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE573",
            };
            public static FontIcon ShieldHalved
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF3ED",
            };
            public static FontIcon ShieldHeart
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE574",
            };
            public static FontIcon ShieldVirus
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE06C",
            };
            public static FontIcon Ship
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF21A",
            };
            public static FontIcon Shirt
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF553",
            };
            public static FontIcon ShoePrints
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF54B",
            };
            public static FontIcon Shop
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF54F",
            };
            public static FontIcon ShopLock
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE4A5",
            };
            public static FontIcon ShopSlash
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE070",
            };
            public static FontIcon Shower
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2CC",
            };
            public static FontIcon Shrimp
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE448",
            };
            public static FontIcon Shuffle
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF074",
            };
            public static FontIcon ShuttleSpace
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF197",
            };
            public static FontIcon Signal
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF012",
            };
            public static FontIcon Signature
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF5B7",
            };
            /// <summary>
            /// Signature precedes SignHanging even though 'H' is uppercase. Under case-insensitive
            /// order 'signa' comes before 'signh', since 'a' comes before 'h'. An ordinal sort
            /// would put SignHanging first, because uppercase letters have lower code values than
            /// lowercase ones.
            /// </summary>
            public static FontIcon SignHanging
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF4D9",
            };
            /// <summary>
            /// SignsPost follows SignHanging on the fifth letter, 's' after 'h' once case is
            /// ignored.
            /// </summary>
            public static FontIcon SignsPost
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF277",
            };
            public static FontIcon SimCard
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7C4",
            };
            public static FontIcon Sink
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE06D",
            };
            public static FontIcon Sitemap
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF0E8",
            };
            public static FontIcon Skull
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF54C",
            };
            public static FontIcon SkullCrossbones
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF714",
            };
            public static FontIcon Slash
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF715",
            };
            public static FontIcon Sleigh
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7CC",
            };
            public static FontIcon Sliders
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF1DE",
            };
            public static FontIcon Smog
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF75F",
            };
            public static FontIcon Smoking
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF48D",
            };
            /// <summary>
            /// Snowflake, Snowman and Snowplow share the prefix 'Snow' and are ordered by the next
            /// letter: f, m, p.
            /// </summary>
            public static FontIcon Snowflake
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF2DC",
            };
            public static FontIcon Snowman
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7D0",
            };
            public static FontIcon Snowplow
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF7D2",
            };
            public static FontIcon Soap
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uE06E",
            };
            /// <summary>
            /// Socks is the last property here. A new icon whose name sorts after 'Socks' would go
            /// after this entry, before the closing braces of Solid and Fa.
            /// </summary>
            public static FontIcon Socks
                => new()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uF696",
            };
        }
    }
}

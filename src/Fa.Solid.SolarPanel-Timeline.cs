/*
 * Supplies a catalog of ready-made icon values. Each static property of the nested Fa.Solid class
 * builds a FontIcon whose Font is the FontAwesome6Solid member of FontIcon.FontIconFont and whose
 * Symbol is a one-character string holding an escaped code point. The properties are
 * expression-bodied, so every read runs the object initializer again and returns a new FontIcon
 * rather than a shared cached one. No state is kept between reads and no call order matters: a
 * caller reads a property such as Fa.Solid.Star and uses the result wherever a FontIcon is
 * accepted. Entries are sorted by name, compared without regard to case, and new icons belong in
 * that order.
 */
using QuateRel.UI;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// Every property in this class follows this pattern. The parameterless constructor
            /// runs first, then the initializer assigns Font and Symbol, so any defaults the
            /// constructor gives those two are overwritten. Because the body sits behind =&gt;,
            /// reading SolarPanel twice yields two distinct objects, so changing one returned icon
            /// never alters another or what later reads return.
            /// </summary>
            public static FontIcon SolarPanel => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5ba" };
            /// <summary>
            /// Sort, SortDown and SortUp take the consecutive code points f0dc, f0dd and f0de, so
            /// here name order happens to match numeric order. Most of the list does not line up
            /// this way.
            /// </summary>
            public static FontIcon Sort => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0dc" };
            public static FontIcon SortDown => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0dd" };
            public static FontIcon SortUp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0de" };
            public static FontIcon Spa => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5bb" };
            public static FontIcon SpaghettiMonsterFlying => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf67b" };
            public static FontIcon SpellCheck => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf891" };
            public static FontIcon Spider => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf717" };
            public static FontIcon Spinner => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf110" };
            public static FontIcon Splotch => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5bc" };
            public static FontIcon Spoon => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2e5" };
            public static FontIcon SprayCan => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5bd" };
            public static FontIcon SprayCanSparkles => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5d0" };
            /// <summary>
            /// The Square entries keep name order, not code point order, so the literals jump
            /// around. Square is f0c8, while SquareArrowUpRight, the next line, is f14c.
            /// </summary>
            public static FontIcon Square => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0c8" };
            public static FontIcon SquareArrowUpRight => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf14c" };
            /// <summary>
            /// Of the four SquareCaret entries, Down, Up and Right sit at f150, f151 and f152, but
            /// Left is f191. A new directional variant cannot be derived by counting from its
            /// neighbours, so each literal has to be copied exactly.
            /// </summary>
            public static FontIcon SquareCaretDown => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf150" };
            public static FontIcon SquareCaretLeft => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf191" };
            public static FontIcon SquareCaretRight => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf152" };
            public static FontIcon SquareCaretUp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf151" };
            public static FontIcon SquareCheck => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf14a" };
            public static FontIcon SquareEnvelope => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf199" };
            public static FontIcon SquareFull => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf45c" };
            public static FontIcon SquareH => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0fd" };
            public static FontIcon SquareMinus => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf146" };
            public static FontIcon SquareNfi => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue576" };
            public static FontIcon SquareParking => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf540" };
            public static FontIcon SquarePen => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf14b" };
            public static FontIcon SquarePersonConfined => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue577" };
            public static FontIcon SquarePhone => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf098" };
            public static FontIcon SquarePhoneFlip => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf87b" };
            public static FontIcon SquarePlus => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0fe" };
            /// <summary>
            /// Name order puts Horizontal, at f682, ahead of Vertical, at f681, the reverse of
            /// their numeric order.
            /// </summary>
            public static FontIcon SquarePollHorizontal => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf682" };
            public static FontIcon SquarePollVertical => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf681" };
            public static FontIcon SquareRootVariable => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf698" };
            public static FontIcon SquareRss => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf143" };
            public static FontIcon SquareShareNodes => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf1e1" };
            public static FontIcon SquareUpRight => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf360" };
            /// <summary>
            /// SquareNfi, SquarePersonConfined and SquareVirus run e576, e577, e578, and the run
            /// continues on non-adjacent lines: StaffSnake e579, SunPlantWilt e57a, Tarp e57b,
            /// TarpDroplet e57c, then the Tent entries.
            /// </summary>
            public static FontIcon SquareVirus => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue578" };
            public static FontIcon SquareXmark => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2d3" };
            public static FontIcon StaffSnake => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue579" };
            public static FontIcon Stairs => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue289" };
            public static FontIcon Stamp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5bf" };
            public static FontIcon Stapler => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue5af" };
            /// <summary>
            /// Star, StarHalf and StarHalfStroke are f005, f089 and f5c0. Names that share a prefix
            /// do not imply nearby code points.
            /// </summary>
            public static FontIcon Star => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf005" };
            public static FontIcon StarAndCrescent => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf699" };
            public static FontIcon StarHalf => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf089" };
            public static FontIcon StarHalfStroke => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5c0" };
            public static FontIcon StarOfDavid => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf69a" };
            public static FontIcon StarOfLife => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf621" };
            public static FontIcon SterlingSign => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf154" };
            public static FontIcon Stethoscope => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0f1" };
            public static FontIcon Stop => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf04d" };
            public static FontIcon Stopwatch => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2f2" };
            /// <summary>
            /// The digit makes Stopwatch20 sort directly after the shorter name Stopwatch, because
            /// a name that is a prefix of another comes first in the comparison.
            /// </summary>
            public static FontIcon Stopwatch20 => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue06f" };
            public static FontIcon Store => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf54e" };
            public static FontIcon StoreSlash => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue071" };
            public static FontIcon StreetView => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf21d" };
            public static FontIcon Strikethrough => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0cc" };
            public static FontIcon Stroopwafel => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf551" };
            public static FontIcon Subscript => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf12c" };
            public static FontIcon Suitcase => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0f2" };
            public static FontIcon SuitcaseMedical => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0fa" };
            public static FontIcon SuitcaseRolling => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5c1" };
            public static FontIcon Sun => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf185" };
            public static FontIcon SunPlantWilt => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57a" };
            /// <summary>
            /// Superscript, at f12b, sits one below Subscript's f12c, although it is listed six
            /// entries later.
            /// </summary>
            public static FontIcon Superscript => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf12b" };
            public static FontIcon Swatchbook => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf5c3" };
            public static FontIcon Synagogue => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf69b" };
            public static FontIcon Syringe => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf48e" };
            /// <summary>
            /// The Symbol here uses a code point far below the e000 and f000 ranges every other
            /// entry uses. It still carries the same FontAwesome6Solid Font value as the rest, so
            /// which glyph appears depends on what that font maps to this character.
            /// </summary>
            public static FontIcon T => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\u0054" };
            public static FontIcon Table => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0ce" };
            public static FontIcon TableCells => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf00a" };
            public static FontIcon TableCellsLarge => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf009" };
            public static FontIcon TableColumns => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf0db" };
            public static FontIcon TableList => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf00b" };
            public static FontIcon Tablet => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf3fb" };
            public static FontIcon TabletButton => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf10a" };
            /// <summary>
            /// TableTennisPaddleBall falls between TabletButton and Tablets because the sort
            /// ignores case. In lowercase, tablet followed by b precedes tablet followed by e,
            /// which precedes tablet followed by s. A case-sensitive ordinal sort would instead
            /// place it right after TableList, because uppercase T sorts before lowercase t.
            /// </summary>
            public static FontIcon TableTennisPaddleBall => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf45d" };
            public static FontIcon Tablets => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf490" };
            public static FontIcon TabletScreenButton => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf3fa" };
            public static FontIcon TachographDigital => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf566" };
            public static FontIcon Tag => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf02b" };
            public static FontIcon Tags => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf02c" };
            public static FontIcon Tape => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf4db" };
            public static FontIcon Tarp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57b" };
            public static FontIcon TarpDroplet => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57c" };
            public static FontIcon Taxi => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf1ba" };
            public static FontIcon Teeth => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf62e" };
            public static FontIcon TeethOpen => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf62f" };
            public static FontIcon TemperatureArrowDown => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue03f" };
            public static FontIcon TemperatureArrowUp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue040" };
            /// <summary>
            /// The five temperature levels run Full f2c7, ThreeQuarters f2c8, Half f2c9, Quarter
            /// f2ca and Empty f2cb, so the code point rises as the named level falls. Name order
            /// scatters them, so checking the set means reading all five lines.
            /// </summary>
            public static FontIcon TemperatureEmpty => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2cb" };
            public static FontIcon TemperatureFull => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2c7" };
            public static FontIcon TemperatureHalf => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2c9" };
            public static FontIcon TemperatureHigh => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf769" };
            public static FontIcon TemperatureLow => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf76b" };
            public static FontIcon TemperatureQuarter => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2ca" };
            public static FontIcon TemperatureThreeQuarters => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf2c8" };
            public static FontIcon TengeSign => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf7d7" };
            /// <summary>
            /// Tent through Tents span e57d to e582, the end of the run that begins at SquareNfi.
            /// </summary>
            public static FontIcon Tent => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57d" };
            public static FontIcon TentArrowDownToLine => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57e" };
            public static FontIcon TentArrowLeftRight => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue57f" };
            /// <summary>
            /// Compared without case, arrowsd sorts before arrowtu because s precedes t. So this
            /// entry comes first even though its code point, e581, is one above the next line's
            /// e580.
            /// </summary>
            public static FontIcon TentArrowsDown => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue581" };
            public static FontIcon TentArrowTurnLeft => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue580" };
            public static FontIcon Tents => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue582" };
            public static FontIcon Terminal => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf120" };
            public static FontIcon TextHeight => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf034" };
            public static FontIcon TextSlash => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf87d" };
            public static FontIcon TextWidth => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf035" };
            public static FontIcon Thermometer => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf491" };
            /// <summary>
            /// ThumbsDown and ThumbsUp likewise appear in name order, with code points f165 then
            /// f164.
            /// </summary>
            public static FontIcon ThumbsDown => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf165" };
            public static FontIcon ThumbsUp => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf164" };
            public static FontIcon Thumbtack => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf08d" };
            public static FontIcon Ticket => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf145" };
            public static FontIcon TicketSimple => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uf3ff" };
            /// <summary>
            /// Like every entry, this returns a new FontIcon per read. Two reads of
            /// Fa.Solid.Timeline compared with == on references give false unless FontIcon supplies
            /// its own equality, so code that checks for a particular icon should compare Font and
            /// Symbol.
            /// </summary>
            public static FontIcon Timeline => new FontIcon() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\ue29c" };
        }
    }
}

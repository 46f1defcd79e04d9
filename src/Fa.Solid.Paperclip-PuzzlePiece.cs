/*
 * Supplies ready-made font icons. Each static property of the nested static class Fa.Solid builds
 * a UI.FontIcon whose Font is FontAwesome6Solid and whose Symbol is one fixed character string.
 * Every getter builds its object from constants alone, so no state is kept between reads and the
 * order of calls does not matter. Callers read an entry such as Fa.Solid.Paperclip and pass the
 * object to whatever UI code draws it. The entries run from Paperclip to PuzzlePiece in
 * case-insensitive alphabetical order of their names.
 */
namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// The =&gt; makes this a get-only property whose body runs on every read, so each
            /// access returns a brand-new FontIcon rather than a cached one. A caller may change
            /// Font or Symbol on the object it receives without affecting any later read. For
            /// example, reading Paperclip twice and changing the first result's Symbol leaves the
            /// second result untouched.
            /// </summary>
            public static UI.FontIcon Paperclip => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C6" };
            /// <summary>
            /// The object initializer runs FontIcon's constructor first and then assigns Font, then
            /// Symbol, so any value the constructor gives these two is overwritten. Every other
            /// FontIcon property keeps whatever the constructor leaves. Assigning them this way
            /// needs both properties to have accessible set or init accessors.
            /// </summary>
            public static UI.FontIcon PaperPlane => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1D8" };
            /// <summary>
            /// Each read constructs a new object, so two reads are different references. Unless
            /// FontIcon overrides equality, ParachuteBox == ParachuteBox is false. Code that has to
            /// recognise a particular icon must compare Font and Symbol, or keep one instance in a
            /// variable and reuse it.
            /// </summary>
            public static UI.FontIcon ParachuteBox => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4CD" };
            /// <summary>
            /// Each read allocates. A loop that reads Paragraph a thousand times creates a thousand
            /// FontIcon objects. Reading once into a local and reusing it avoids this, as long as
            /// no code then mutates that one shared instance.
            /// </summary>
            public static UI.FontIcon Paragraph => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1DD" };
            /// <summary>
            /// There is no setter, so no caller can rebind Passport to a different icon. Only the
            /// object returned by a single read can be altered.
            /// </summary>
            public static UI.FontIcon Passport => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5AB" };
            public static UI.FontIcon Paste => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0EA" };
            public static UI.FontIcon Pause => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF04C" };
            public static UI.FontIcon Paw => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1B0" };
            public static UI.FontIcon Peace => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF67C" };
            public static UI.FontIcon Pen => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF304" };
            public static UI.FontIcon Pencil => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF303" };
            public static UI.FontIcon PenClip => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF305" };
            public static UI.FontIcon PenFancy => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5AC" };
            public static UI.FontIcon PenNib => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5AD" };
            public static UI.FontIcon PenRuler => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5AE" };
            public static UI.FontIcon PenToSquare => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF044" };
            /// <summary>
            /// Escapes beginning with E and those beginning with F both fall inside the Unicode
            /// Private Use Area, U+E000 to U+F8FF, which has no standard glyph. They therefore
            /// render as intended only when drawn with the FontAwesome6Solid font. Drawn with
            /// another font, they show whatever that font puts at the code point, or a
            /// missing-glyph mark.
            /// </summary>
            public static UI.FontIcon PeopleArrows => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE068" };
            public static UI.FontIcon PeopleCarryBox => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4CE" };
            public static UI.FontIcon PeopleGroup => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE533" };
            public static UI.FontIcon PeopleLine => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE534" };
            public static UI.FontIcon PeoplePulling => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE535" };
            public static UI.FontIcon PeopleRobbery => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE536" };
            public static UI.FontIcon PeopleRoof => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE537" };
            public static UI.FontIcon PepperHot => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF816" };
            /// <summary>
            /// Unlike most entries, Symbol here is the plain ASCII percent sign rather than an
            /// escape. The glyph drawn is whatever FontAwesome6Solid holds at that ordinary
            /// character, and an ordinary fallback font still shows a readable percent sign.
            /// </summary>
            public static UI.FontIcon Percent => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "%" };
            /// <summary>
            /// Person and each Person-prefixed entry below carry their own distinct Symbol. No
            /// variant is built from this base icon plus a modifier, so changing Person's Symbol
            /// leaves PersonBiking and the rest unchanged.
            /// </summary>
            public static UI.FontIcon Person => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF183" };
            public static UI.FontIcon PersonArrowDownToLine => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE538" };
            public static UI.FontIcon PersonArrowUpFromLine => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE539" };
            public static UI.FontIcon PersonBiking => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF84A" };
            public static UI.FontIcon PersonBooth => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF756" };
            public static UI.FontIcon PersonBreastfeeding => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53A" };
            public static UI.FontIcon PersonBurst => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53B" };
            public static UI.FontIcon PersonCane => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53C" };
            public static UI.FontIcon PersonChalkboard => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53D" };
            public static UI.FontIcon PersonCircleCheck => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53E" };
            public static UI.FontIcon PersonCircleExclamation => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE53F" };
            public static UI.FontIcon PersonCircleMinus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE540" };
            public static UI.FontIcon PersonCirclePlus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE541" };
            public static UI.FontIcon PersonCircleQuestion => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE542" };
            public static UI.FontIcon PersonCircleXmark => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE543" };
            public static UI.FontIcon PersonDigging => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF85E" };
            public static UI.FontIcon PersonDotsFromLine => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF470" };
            /// <summary>
            /// The getters touch no static field. Reads from several threads at once each build
            /// their own object, and no locking is involved.
            /// </summary>
            public static UI.FontIcon PersonDress => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF182" };
            public static UI.FontIcon PersonDressBurst => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE544" };
            public static UI.FontIcon PersonDrowning => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE545" };
            public static UI.FontIcon PersonFalling => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE546" };
            public static UI.FontIcon PersonFallingBurst => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE547" };
            public static UI.FontIcon PersonHalfDress => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE548" };
            public static UI.FontIcon PersonHarassing => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE549" };
            public static UI.FontIcon PersonHiking => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6EC" };
            public static UI.FontIcon PersonMilitaryPointing => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54A" };
            public static UI.FontIcon PersonMilitaryRifle => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54B" };
            public static UI.FontIcon PersonMilitaryToPerson => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54C" };
            public static UI.FontIcon PersonPraying => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF683" };
            public static UI.FontIcon PersonPregnant => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE31E" };
            public static UI.FontIcon PersonRays => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54D" };
            public static UI.FontIcon PersonRifle => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54E" };
            public static UI.FontIcon PersonRunning => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF70C" };
            public static UI.FontIcon PersonShelter => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE54F" };
            public static UI.FontIcon PersonSkating => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7C5" };
            public static UI.FontIcon PersonSkiing => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7C9" };
            public static UI.FontIcon PersonSkiingNordic => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7CA" };
            public static UI.FontIcon PersonSnowboarding => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7CE" };
            public static UI.FontIcon PersonSwimming => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5C4" };
            public static UI.FontIcon PersonThroughWindow => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE5A9" };
            public static UI.FontIcon PersonWalking => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF554" };
            public static UI.FontIcon PersonWalkingArrowLoopLeft => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE551" };
            public static UI.FontIcon PersonWalkingArrowRight => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE552" };
            public static UI.FontIcon PersonWalkingDashedLineArrowRight => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE553" };
            public static UI.FontIcon PersonWalkingLuggage => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE554" };
            /// <summary>
            /// PersonWalkingWithCane and PersonCane above have different Symbol values. Similar
            /// names do not mean a shared glyph, so the exact name decides which icon a caller
            /// gets.
            /// </summary>
            public static UI.FontIcon PersonWalkingWithCane => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF29D" };
            public static UI.FontIcon PesetaSign => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE221" };
            public static UI.FontIcon PesoSign => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE222" };
            public static UI.FontIcon Phone => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF095" };
            public static UI.FontIcon PhoneFlip => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF879" };
            public static UI.FontIcon PhoneSlash => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF3DD" };
            public static UI.FontIcon PhoneVolume => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A0" };
            public static UI.FontIcon PhotoFilm => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF87C" };
            public static UI.FontIcon PiggyBank => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4D3" };
            public static UI.FontIcon Pills => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF484" };
            public static UI.FontIcon PizzaSlice => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF818" };
            public static UI.FontIcon PlaceOfWorship => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF67F" };
            /// <summary>
            /// Plane and its variants through PlaneUp follow the same pattern: each is an
            /// independent getter that registers itself nowhere. Adding a variant is one more line
            /// at its alphabetical position, with its own Symbol.
            /// </summary>
            public static UI.FontIcon Plane => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF072" };
            public static UI.FontIcon PlaneArrival => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5AF" };
            public static UI.FontIcon PlaneCircleCheck => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE555" };
            public static UI.FontIcon PlaneCircleExclamation => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE556" };
            public static UI.FontIcon PlaneCircleXmark => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE557" };
            public static UI.FontIcon PlaneDeparture => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B0" };
            public static UI.FontIcon PlaneLock => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE558" };
            public static UI.FontIcon PlaneSlash => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE069" };
            public static UI.FontIcon PlaneUp => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE22D" };
            public static UI.FontIcon PlantWilt => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE5AA" };
            public static UI.FontIcon PlateWheat => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55A" };
            public static UI.FontIcon Play => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF04B" };
            public static UI.FontIcon Plug => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1E6" };
            public static UI.FontIcon PlugCircleBolt => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55B" };
            public static UI.FontIcon PlugCircleCheck => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55C" };
            public static UI.FontIcon PlugCircleExclamation => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55D" };
            public static UI.FontIcon PlugCircleMinus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55E" };
            public static UI.FontIcon PlugCirclePlus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE55F" };
            public static UI.FontIcon PlugCircleXmark => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE560" };
            /// <summary>
            /// As with Percent, Symbol is the literal plus character. PlusMinus, just below, uses
            /// an escape instead, so the two are unrelated characters despite the shared name
            /// prefix.
            /// </summary>
            public static UI.FontIcon Plus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "+" };
            public static UI.FontIcon PlusMinus => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE43C" };
            public static UI.FontIcon Podcast => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2CE" };
            /// <summary>
            /// Poo, Poop and PooStorm are three separate entries whose names differ by a letter or
            /// a suffix, and each maps to its own Symbol. A slip between these names still compiles
            /// and silently yields a different icon.
            /// </summary>
            public static UI.FontIcon Poo => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2FE" };
            public static UI.FontIcon Poop => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF619" };
            public static UI.FontIcon PooStorm => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF75A" };
            public static UI.FontIcon PowerOff => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF011" };
            public static UI.FontIcon Prescription => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B1" };
            public static UI.FontIcon PrescriptionBottle => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF485" };
            public static UI.FontIcon PrescriptionBottleMedical => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF486" };
            public static UI.FontIcon Print => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF02F" };
            public static UI.FontIcon PumpMedical => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE06A" };
            public static UI.FontIcon PumpSoap => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE06B" };
            /// <summary>
            /// PuzzlePiece is the last entry and, like every entry here, pairs FontAwesome6Solid
            /// with a single-character Symbol. An entry with a different Font value would need a
            /// Symbol valid in that font, because the escape alone does not pick out the same glyph
            /// across fonts.
            /// </summary>
            public static UI.FontIcon PuzzlePiece => new UI.FontIcon { Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF12E" };
        }
    }
}

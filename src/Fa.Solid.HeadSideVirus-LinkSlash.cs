/*
 * Maps icon names to glyphs of the FontAwesome6Solid font. Each static property of Fa.Solid builds
 * a new QuateRel.UI.FontIcon, sets its Font to FontIconFont.FontAwesome6Solid and sets its Symbol
 * to a one-character string holding that glyph's code point. A caller reads a property such as
 * Fa.Solid.Heart and gets a fully set icon back. Nothing is cached, so reads share no state and
 * can happen in any order. The entries run in case-insensitive alphabetical order from
 * HeadSideVirus to LinkSlash. Both enclosing classes are partial, so more members can be declared
 * under the same Fa.Solid path.
 */
namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// The expression body (=&gt;) makes this a get-only property whose initializer runs on
            /// every read, not once. Fa.Solid.HeadSideVirus therefore returns a newly constructed
            /// FontIcon each time, and changing Font or Symbol on one returned icon never changes
            /// what a later read yields. The object initializer assigns Font and then Symbol on the
            /// constructed object, so FontIcon must keep both settable for this pattern to compile.
            /// </summary>
            public static QuateRel.UI.FontIcon HeadSideVirus => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E064" };
            /// <summary>
            /// A \U escape whose value is at most FFFF produces a single UTF-16 char, so
            /// "\U0000F004" is a string of Length 1. A value above FFFF would instead become a
            /// surrogate pair, and Symbol would then have Length 2. This value, like most here,
            /// lies in E000 to F8FF, the Unicode Private Use Area, which has no standard character
            /// assigned and depends on the selected font to draw anything.
            /// </summary>
            public static QuateRel.UI.FontIcon Heart => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F004" };
            /// <summary>
            /// HeartCircleBolt through HeartCircleXmark use the consecutive values E4FC, E4FD,
            /// E4FE, E4FF, E500 and E501, which climb in step with their alphabetical order. That
            /// match holds only inside this run and can't be used to predict values elsewhere in
            /// the list.
            /// </summary>
            public static QuateRel.UI.FontIcon HeartCircleBolt => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E4FC" };
            public static QuateRel.UI.FontIcon HeartCircleCheck => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E4FD" };
            public static QuateRel.UI.FontIcon HeartCircleExclamation => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E4FE" };
            public static QuateRel.UI.FontIcon HeartCircleMinus => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E4FF" };
            public static QuateRel.UI.FontIcon HeartCirclePlus => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E500" };
            public static QuateRel.UI.FontIcon HeartCircleXmark => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E501" };
            /// <summary>
            /// HeartCrack comes after the whole HeartCircle group because "heartci" sorts before
            /// "heartcr" at the seventh letter. Its value F7A9 has no numeric link to the E4FC to
            /// E501 run just above it.
            /// </summary>
            public static QuateRel.UI.FontIcon HeartCrack => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7A9" };
            public static QuateRel.UI.FontIcon HeartPulse => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F21E" };
            public static QuateRel.UI.FontIcon Helicopter => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F533" };
            /// <summary>
            /// HelicopterSymbol follows Helicopter directly because a name always sorts after any
            /// name that is its own prefix. The same rule places HelmetUn after HelmetSafety's
            /// neighbour HelmetSafety only by the sixth letter, s before u.
            /// </summary>
            public static QuateRel.UI.FontIcon HelicopterSymbol => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E502" };
            public static QuateRel.UI.FontIcon HelmetSafety => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F807" };
            public static QuateRel.UI.FontIcon HelmetUn => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E503" };
            public static QuateRel.UI.FontIcon Highlighter => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F591" };
            public static QuateRel.UI.FontIcon HillAvalanche => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E507" };
            public static QuateRel.UI.FontIcon HillRockslide => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E508" };
            /// <summary>
            /// Hippo follows HillRockslide because the names first differ at the third letter, l
            /// before p. The code points go the other way, F6ED after E508, so the order comes from
            /// the names alone.
            /// </summary>
            public static QuateRel.UI.FontIcon Hippo => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F6ED" };
            public static QuateRel.UI.FontIcon HockeyPuck => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F453" };
            /// <summary>
            /// HollyBerry sorts after HockeyPuck because the third letters compare c before l. Its
            /// value F7AA sits right next to HeartCrack's F7A9, even though the two entries are far
            /// apart in the list.
            /// </summary>
            public static QuateRel.UI.FontIcon HollyBerry => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7AA" };
            public static QuateRel.UI.FontIcon Horse => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F6F0" };
            public static QuateRel.UI.FontIcon HorseHead => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7AB" };
            public static QuateRel.UI.FontIcon Hospital => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F0F8" };
            public static QuateRel.UI.FontIcon HospitalUser => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F80D" };
            /// <summary>
            /// Hotdog comes after HospitalUser because "hos" precedes "hot". It comes before Hotel
            /// because d precedes e at the fourth letter.
            /// </summary>
            public static QuateRel.UI.FontIcon Hotdog => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F80F" };
            public static QuateRel.UI.FontIcon Hotel => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F594" };
            /// <summary>
            /// HotTubPerson sits after Hotel even though an ordinal comparison would put uppercase
            /// T (54 hex) before lowercase e (65 hex). The list compares letters without regard to
            /// case, and there e comes before t.
            /// </summary>
            public static QuateRel.UI.FontIcon HotTubPerson => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F593" };
            /// <summary>
            /// Hourglass is F254, and HourglassEnd, HourglassHalf and HourglassStart on the next
            /// three lines are F253, F252 and F251. The names ascend while the code points descend,
            /// so a new entry's value can't be worked out from its neighbours and must come from
            /// the font's own glyph mapping.
            /// </summary>
            public static QuateRel.UI.FontIcon Hourglass => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F254" };
            public static QuateRel.UI.FontIcon HourglassEnd => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F253" };
            public static QuateRel.UI.FontIcon HourglassHalf => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F252" };
            public static QuateRel.UI.FontIcon HourglassStart => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F251" };
            public static QuateRel.UI.FontIcon House => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F015" };
            /// <summary>
            /// HouseChimney is E3AF, but HouseChimneyCrack on the next line is F6F1 and
            /// HouseChimneyUser is E065. Variants of one base name don't share a code-point range,
            /// so each Symbol has to be checked on its own.
            /// </summary>
            public static QuateRel.UI.FontIcon HouseChimney => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E3AF" };
            public static QuateRel.UI.FontIcon HouseChimneyCrack => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F6F1" };
            public static QuateRel.UI.FontIcon HouseChimneyMedical => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7F2" };
            public static QuateRel.UI.FontIcon HouseChimneyUser => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E065" };
            public static QuateRel.UI.FontIcon HouseChimneyWindow => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E00D" };
            /// <summary>
            /// HouseCircleCheck sorts after the HouseChimney group because "housech" precedes
            /// "houseci" at the seventh letter, h before i.
            /// </summary>
            public static QuateRel.UI.FontIcon HouseCircleCheck => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E509" };
            public static QuateRel.UI.FontIcon HouseCircleExclamation => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50A" };
            public static QuateRel.UI.FontIcon HouseCircleXmark => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50B" };
            public static QuateRel.UI.FontIcon HouseCrack => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E3B1" };
            public static QuateRel.UI.FontIcon HouseFire => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50C" };
            public static QuateRel.UI.FontIcon HouseFlag => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50D" };
            public static QuateRel.UI.FontIcon HouseFloodWater => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50E" };
            /// <summary>
            /// HouseFloodWaterCircleArrowRight directly follows HouseFloodWater, since a name with
            /// an added suffix sorts right after its prefix. Its value E50F is one above
            /// HouseFloodWater's E50E.
            /// </summary>
            public static QuateRel.UI.FontIcon HouseFloodWaterCircleArrowRight => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E50F" };
            public static QuateRel.UI.FontIcon HouseLaptop => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E066" };
            public static QuateRel.UI.FontIcon HouseLock => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E510" };
            public static QuateRel.UI.FontIcon HouseMedical => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E3B2" };
            /// <summary>
            /// HouseMedicalCircleCheck, CircleExclamation and CircleXmark take E511, E512 and E513,
            /// and HouseMedicalFlag takes E514, again one apart in name order. HouseMedical itself
            /// above is E3B2, outside that run.
            /// </summary>
            public static QuateRel.UI.FontIcon HouseMedicalCircleCheck => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E511" };
            public static QuateRel.UI.FontIcon HouseMedicalCircleExclamation => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E512" };
            public static QuateRel.UI.FontIcon HouseMedicalCircleXmark => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E513" };
            public static QuateRel.UI.FontIcon HouseMedicalFlag => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E514" };
            public static QuateRel.UI.FontIcon HouseSignal => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E012" };
            public static QuateRel.UI.FontIcon HouseTsunami => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E515" };
            public static QuateRel.UI.FontIcon HouseUser => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E1B0" };
            /// <summary>
            /// HryvniaSign and Hurricane close the H entries. "hr" precedes "hu" because r comes
            /// before u.
            /// </summary>
            public static QuateRel.UI.FontIcon HryvniaSign => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F6F2" };
            public static QuateRel.UI.FontIcon Hurricane => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F751" };
            public static QuateRel.UI.FontIcon I => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U00000049" };
            public static QuateRel.UI.FontIcon IceCream => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F810" };
            /// <summary>
            /// Icicles follows IceCream because "icec" precedes "icic" at the fourth letter, e
            /// before i.
            /// </summary>
            public static QuateRel.UI.FontIcon Icicles => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7AD" };
            public static QuateRel.UI.FontIcon Icons => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F86D" };
            /// <summary>
            /// ICursor follows Icons because, compared case-insensitively, "icons" and "icursor"
            /// first differ at the third letter, o (6F) before u (75). An ordinal comparison would
            /// instead put C (43) before c (63) and move ICursor ahead of IceCream.
            /// </summary>
            public static QuateRel.UI.FontIcon ICursor => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F246" };
            public static QuateRel.UI.FontIcon IdBadge => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F2C1" };
            public static QuateRel.UI.FontIcon IdCard => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F2C2" };
            public static QuateRel.UI.FontIcon IdCardClip => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F47F" };
            public static QuateRel.UI.FontIcon Igloo => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F7AE" };
            public static QuateRel.UI.FontIcon Image => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F03E" };
            public static QuateRel.UI.FontIcon ImagePortrait => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F3E0" };
            /// <summary>
            /// Images follows ImagePortrait because the sixth letters compare p before s once case
            /// is ignored. Ordinally, uppercase P (50) would still come first, so both rules agree
            /// here.
            /// </summary>
            public static QuateRel.UI.FontIcon Images => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F302" };
            public static QuateRel.UI.FontIcon Inbox => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F01C" };
            public static QuateRel.UI.FontIcon Indent => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F03C" };
            /// <summary>
            /// IndianRupeeSign follows Indent ("inde" before "indi") and precedes Industry ("indi"
            /// before "indu").
            /// </summary>
            public static QuateRel.UI.FontIcon IndianRupeeSign => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E1BC" };
            public static QuateRel.UI.FontIcon Industry => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F275" };
            public static QuateRel.UI.FontIcon Infinity => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F534" };
            public static QuateRel.UI.FontIcon Info => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F129" };
            public static QuateRel.UI.FontIcon Italic => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F033" };
            public static QuateRel.UI.FontIcon J => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000004A" };
            public static QuateRel.UI.FontIcon Jar => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E516" };
            public static QuateRel.UI.FontIcon JarWheat => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E517" };
            public static QuateRel.UI.FontIcon Jedi => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F669" };
            public static QuateRel.UI.FontIcon JetFighter => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F0FB" };
            /// <summary>
            /// JetFighterUp follows JetFighter as a suffixed name, but its value E518 is unrelated
            /// to JetFighter's F0FB.
            /// </summary>
            public static QuateRel.UI.FontIcon JetFighterUp => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E518" };
            public static QuateRel.UI.FontIcon Joint => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F595" };
            public static QuateRel.UI.FontIcon JugDetergent => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E519" };
            public static QuateRel.UI.FontIcon K => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000004B" };
            public static QuateRel.UI.FontIcon Kaaba => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F66B" };
            public static QuateRel.UI.FontIcon Key => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F084" };
            public static QuateRel.UI.FontIcon Keyboard => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F11C" };
            public static QuateRel.UI.FontIcon Khanda => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F66D" };
            public static QuateRel.UI.FontIcon KipSign => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E1C4" };
            /// <summary>
            /// KitchenSet precedes KitMedical because case-insensitive comparison puts c before m.
            /// An ordinal comparison would put M (4D) before c (63) and reverse the two.
            /// </summary>
            public static QuateRel.UI.FontIcon KitchenSet => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E51A" };
            public static QuateRel.UI.FontIcon KitMedical => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F479" };
            public static QuateRel.UI.FontIcon KiwiBird => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F535" };
            /// <summary>
            /// L uses 4C, the ASCII code of the letter L. Together with I, J and K, these are the
            /// letter entries whose Symbol equals their own name.
            /// </summary>
            public static QuateRel.UI.FontIcon L => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000004C" };
            public static QuateRel.UI.FontIcon Landmark => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F66F" };
            public static QuateRel.UI.FontIcon LandmarkDome => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F752" };
            public static QuateRel.UI.FontIcon LandmarkFlag => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E51C" };
            /// <summary>
            /// LandMineOn follows LandmarkFlag because, case-insensitively, "landma" precedes
            /// "landmi". Ordinally, "LandM" (4D) would precede "Landm" (6D). Its value E51B is one
            /// below LandmarkFlag's E51C, so here position and value run in opposite directions.
            /// </summary>
            public static QuateRel.UI.FontIcon LandMineOn => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E51B" };
            /// <summary>
            /// Language follows the Land entries because "land" and "lang" differ at the fourth
            /// letter, d before g.
            /// </summary>
            public static QuateRel.UI.FontIcon Language => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F1AB" };
            public static QuateRel.UI.FontIcon Laptop => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F109" };
            public static QuateRel.UI.FontIcon LaptopCode => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F5FC" };
            public static QuateRel.UI.FontIcon LaptopFile => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E51D" };
            public static QuateRel.UI.FontIcon LaptopMedical => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F812" };
            /// <summary>
            /// LariSign comes after all the Laptop entries because "lap" precedes "lar".
            /// </summary>
            public static QuateRel.UI.FontIcon LariSign => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E1C8" };
            public static QuateRel.UI.FontIcon LayerGroup => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F5FD" };
            public static QuateRel.UI.FontIcon Leaf => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F06C" };
            /// <summary>
            /// LeftLong and LeftRight come before Lemon because "left" precedes "lemo" at the third
            /// letter, f before m.
            /// </summary>
            public static QuateRel.UI.FontIcon LeftLong => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F30A" };
            public static QuateRel.UI.FontIcon LeftRight => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F337" };
            public static QuateRel.UI.FontIcon Lemon => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F094" };
            /// <summary>
            /// LessThan uses 3C, the ASCII code of the less-than character, while LessThanEqual on
            /// the next line uses the private-use F537. These two related entries therefore follow
            /// different schemes and don't imply each other's values.
            /// </summary>
            public static QuateRel.UI.FontIcon LessThan => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000003C" };
            public static QuateRel.UI.FontIcon LessThanEqual => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F537" };
            public static QuateRel.UI.FontIcon LifeRing => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F1CD" };
            public static QuateRel.UI.FontIcon Lightbulb => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F0EB" };
            /// <summary>
            /// LinesLeaning precedes Link because "line" precedes "link" at the fourth letter, e
            /// before k.
            /// </summary>
            public static QuateRel.UI.FontIcon LinesLeaning => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000E51E" };
            public static QuateRel.UI.FontIcon Link => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F0C1" };
            /// <summary>
            /// LinkSlash ends the list, so any new member of Solid that sorts after it by the same
            /// case-insensitive rule belongs below this line. Like every entry above, it needs its
            /// own Font and Symbol pair, with Font kept as FontAwesome6Solid.
            /// </summary>
            public static QuateRel.UI.FontIcon LinkSlash => new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\U0000F127" };
        }
    }
}

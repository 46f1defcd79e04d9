/*
 * Exposes a catalogue of ready-made icon values, one static property per icon. Each property
 * builds a FontIcon whose Font is the FontAwesome6Solid member of the nested FontIconFont type and
 * whose Symbol is a one-character string. The properties share no state and need no call order.
 * Each one is expression-bodied, so every read runs its object initializer again and returns a
 * newly built value rather than a cached one. Callers pick an icon by property name, so
 * Fa.Solid.Dumbbell is the whole lookup: it is resolved at compile time, with no string keys or
 * tables at run time.
 */
using QuateRel.UI;
namespace QuateRel;
public static partial class Fa {
    public static partial class Solid {
        /// <summary>
        /// Every property in this class has this shape. An expression-bodied property has no
        /// backing field, so two reads of DropletSlash give two separately constructed values.
        /// Changing Symbol or Font on one of them leaves what the next read returns untouched. The
        /// object initializer runs after the FontIcon constructor, so these two assignments replace
        /// whatever that constructor puts into Font and Symbol.
        /// </summary>
        public static FontIcon DropletSlash => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5C7" };
        /// <summary>
        /// Symbol holds only the character; the font that gives it a shape is carried separately by
        /// Font. The two are meaningful only as a pair, so copying a Symbol string into an icon
        /// with a different Font is not the same icon.
        /// </summary>
        public static FontIcon Drum => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF569" };
        public static FontIcon DrumSteelpan => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56A" };
        public static FontIcon DrumstickBite => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6D7" };
        /// <summary>
        /// The icon is constructed on each read. If FontIcon is a reference type, a read inside a
        /// loop or a frequently refreshed binding allocates every time. A caller that shows the
        /// same icon repeatedly can read the property once and keep the returned value.
        /// </summary>
        public static FontIcon Dumbbell => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF44B" };
        public static FontIcon Dumpster => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF793" };
        /// <summary>
        /// DumpsterFire and Dumpster differ only in Symbol. The Font value is identical in every
        /// initializer in Solid, so moving the whole set to another FontIconFont member means
        /// editing each property one by one.
        /// </summary>
        public static FontIcon DumpsterFire => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF794" };
        public static FontIcon Dungeon => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6D9" };
        public static FontIcon E => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "E" };
        public static FontIcon EarDeaf => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A4" };
        public static FontIcon EarListen => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A2" };
        public static FontIcon EarthAfrica => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF57C" };
        public static FontIcon EarthAmericas => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF57D" };
        public static FontIcon EarthAsia => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF57E" };
        public static FontIcon EarthEurope => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7A2" };
        public static FontIcon EarthOceania => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE47B" };
        public static FontIcon Egg => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7FB" };
        public static FontIcon Eject => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF052" };
        public static FontIcon Elevator => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE16D" };
        public static FontIcon Ellipsis => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF141" };
        public static FontIcon EllipsisVertical => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF142" };
        public static FontIcon Envelope => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0E0" };
        public static FontIcon EnvelopeCircleCheck => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E8" };
        public static FontIcon EnvelopeOpen => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2B6" };
        public static FontIcon EnvelopeOpenText => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF658" };
        public static FontIcon EnvelopesBulk => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF674" };
        /// <summary>
        /// The property carries an Icon suffix where its neighbours carry none. A static member
        /// named Equals would hide the static Equals(object, object) that every class inherits from
        /// object, and the compiler would warn about the clash. Any new icon whose natural name
        /// matches an inherited member of object (Equals, GetHashCode, GetType, ToString,
        /// ReferenceEquals) runs into the same clash.
        /// </summary>
        public static FontIcon EqualsIcon => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "=" };
        public static FontIcon Eraser => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF12D" };
        public static FontIcon Ethernet => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF796" };
        public static FontIcon EuroSign => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF153" };
        public static FontIcon Exclamation => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "!" };
        public static FontIcon Expand => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF065" };
        public static FontIcon Explosion => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E9" };
        public static FontIcon Eye => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF06E" };
        public static FontIcon EyeDropper => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1FB" };
        public static FontIcon EyeLowVision => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2A8" };
        public static FontIcon EyeSlash => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF070" };
        /// <summary>
        /// Within Solid the simple names E and F resolve to these properties. Code added inside
        /// this class that means anything else by E or F has to qualify it.
        /// </summary>
        public static FontIcon F => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "F" };
        public static FontIcon FaceAngry => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF556" };
        public static FontIcon FaceDizzy => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF567" };
        public static FontIcon FaceFlushed => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF579" };
        public static FontIcon FaceFrown => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF119" };
        public static FontIcon FaceFrownOpen => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF57A" };
        public static FontIcon FaceGrimace => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF57F" };
        public static FontIcon FaceGrin => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF580" };
        public static FontIcon FaceGrinBeam => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF582" };
        public static FontIcon FaceGrinBeamSweat => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF583" };
        public static FontIcon FaceGrinHearts => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF584" };
        public static FontIcon FaceGrinSquint => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF585" };
        public static FontIcon FaceGrinSquintTears => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF586" };
        public static FontIcon FaceGrinStars => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF587" };
        public static FontIcon FaceGrinTears => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF588" };
        public static FontIcon FaceGrinTongue => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF589" };
        public static FontIcon FaceGrinTongueSquint => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58A" };
        public static FontIcon FaceGrinTongueWink => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58B" };
        /// <summary>
        /// Neighbouring names such as FaceGrinWide and FaceGrinWink differ by a single letter and
        /// by Symbol. An edit that copies a line must update both the name and the escape;
        /// otherwise two properties return equal icons with no error raised.
        /// </summary>
        public static FontIcon FaceGrinWide => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF581" };
        public static FontIcon FaceGrinWink => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF58C" };
        public static FontIcon FaceKiss => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF596" };
        public static FontIcon FaceKissBeam => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF597" };
        public static FontIcon FaceKissWinkHeart => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF598" };
        public static FontIcon FaceLaugh => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF599" };
        public static FontIcon FaceLaughBeam => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF59A" };
        public static FontIcon FaceLaughSquint => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF59B" };
        public static FontIcon FaceLaughWink => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF59C" };
        public static FontIcon FaceMeh => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF11A" };
        public static FontIcon FaceMehBlank => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5A4" };
        public static FontIcon FaceRollingEyes => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5A5" };
        public static FontIcon FaceSadCry => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B3" };
        public static FontIcon FaceSadTear => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B4" };
        public static FontIcon FaceSmile => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF118" };
        public static FontIcon FaceSmileBeam => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B8" };
        public static FontIcon FaceSmileWink => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4DA" };
        public static FontIcon FaceSurprise => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5C2" };
        public static FontIcon FaceTired => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5C8" };
        /// <summary>
        /// Fan follows the last Face entry because of alphabetical order alone. Nothing in this
        /// class groups related icons or links one property to another, so each property can be
        /// added, removed or renamed without touching the rest.
        /// </summary>
        public static FontIcon Fan => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF863" };
        public static FontIcon Faucet => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE005" };
        public static FontIcon FaucetDrip => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE006" };
        public static FontIcon Fax => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1AC" };
        public static FontIcon Feather => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF52D" };
        public static FontIcon FeatherPointed => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56B" };
        public static FontIcon Ferry => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4EA" };
        /// <summary>
        /// Inside Solid the simple name File refers to this property. Code placed in this class
        /// that needs the System.IO type of the same name must qualify it, for example as
        /// System.IO.File, or it will bind to this FontIcon property instead.
        /// </summary>
        public static FontIcon File => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF15B" };
        public static FontIcon FileArrowDown => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56D" };
        public static FontIcon FileArrowUp => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF574" };
        public static FontIcon FileAudio => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C7" };
        public static FontIcon FileCircleCheck => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE5A0" };
        public static FontIcon FileCircleExclamation => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4EB" };
        public static FontIcon FileCircleMinus => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4ED" };
        public static FontIcon FileCirclePlus => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE494" };
        public static FontIcon FileCircleQuestion => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4EF" };
        public static FontIcon FileCircleXmark => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE5A1" };
        public static FontIcon FileCode => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C9" };
        public static FontIcon FileContract => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56C" };
        public static FontIcon FileCsv => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6DD" };
        public static FontIcon FileExcel => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C3" };
        public static FontIcon FileExport => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56E" };
        public static FontIcon FileImage => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C5" };
        public static FontIcon FileImport => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF56F" };
        public static FontIcon FileInvoice => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF570" };
        public static FontIcon FileInvoiceDollar => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF571" };
        /// <summary>
        /// FileLines reuses the same Font as every File-prefixed entry. The prefix is part of the
        /// property name only and creates no nested type, so all of these are direct members of
        /// Solid, reached as Fa.Solid.FileLines.
        /// </summary>
        public static FontIcon FileLines => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF15C" };
        public static FontIcon FileMedical => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF477" };
        public static FontIcon FilePdf => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C1" };
        public static FontIcon FilePen => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF31C" };
        public static FontIcon FilePowerpoint => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C4" };
        public static FontIcon FilePrescription => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF572" };
        public static FontIcon FileShield => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4F0" };
        public static FontIcon FileSignature => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF573" };
        public static FontIcon FileVideo => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C8" };
        public static FontIcon FileWaveform => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF478" };
        public static FontIcon FileWord => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C2" };
        public static FontIcon FileZipper => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C6" };
        /// <summary>
        /// Fill and FillDrip come after FileZipper because, ignoring case, "fill" sorts after
        /// "file" at the fourth letter. New names should be placed with the same case-insensitive
        /// comparison to keep the order intact.
        /// </summary>
        public static FontIcon Fill => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF575" };
        public static FontIcon FillDrip => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF576" };
        public static FontIcon Film => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF008" };
        /// <summary>
        /// Filter is the last member of Solid. Like the rest, it is a static get-only property: it
        /// cannot be assigned, and it is read without any instance because Fa and Solid are static
        /// classes that cannot be instantiated.
        /// </summary>
        public static FontIcon Filter => new FontIcon { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0B0" };
    }
}

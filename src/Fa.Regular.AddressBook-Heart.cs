/*
 * Supplies named FontIcon values for the FontAwesome6Regular font as static properties of the
 * nested static class Fa.Regular. Each property builds a new FontIcon, sets its Font to
 * FontAwesome6Regular and its Symbol to a one-character string. No state is shared and no call
 * order is needed, because every read runs the initializer again and hands the caller an object of
 * its own.
 */
using QuateRel.UI;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Regular
        {
            /// <summary>
            /// The body follows =&gt;, so this is a get-only property that runs on each access, not
            /// a field filled once. Reading AddressBook twice yields two distinct FontIcon objects,
            /// and ReferenceEquals between them returns false.
            /// </summary>
            public static FontIcon AddressBook => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2b9"
            };

            /// <summary>
            /// The object initializer first runs FontIcon's parameterless constructor and then
            /// assigns Font and Symbol. Whatever that constructor sets for these two properties is
            /// overwritten here, while every other property keeps the value the constructor gave
            /// it.
            /// </summary>
            public static FontIcon AddressCard => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2bb"
            };

            public static FontIcon Bell => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0f3"
            };

            /// <summary>
            /// These code points lie between U+E000 and U+F8FF, the Unicode Private Use Area, which
            /// has no standard glyph. A Symbol only has meaning when drawn with the Font assigned
            /// beside it.
            /// </summary>
            public static FontIcon BellSlash => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1f6"
            };

            /// <summary>
            /// Nothing is cached, so a caller that stores the returned icon holds its own instance.
            /// Changing that instance's Symbol or Font leaves later reads of Bookmark returning the
            /// values written here.
            /// </summary>
            public static FontIcon Bookmark => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF02e"
            };

            public static FontIcon Building => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1ad"
            };

            /// <summary>
            /// Callers reach this as Fa.Regular.Calendar. Both enclosing classes are static, so
            /// neither can be instantiated or used as a variable type, and the icons are read
            /// through the class names only.
            /// </summary>
            public static FontIcon Calendar => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF133"
            };

            /// <summary>
            /// Calendar variants are numerically scattered. CalendarPlus, CalendarMinus,
            /// CalendarXmark and CalendarCheck use F271 to F274, while Calendar uses F133 and
            /// CalendarDays uses F073. Closeness of escapes is no guide to which names belong
            /// together.
            /// </summary>
            public static FontIcon CalendarCheck => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF274"
            };

            public static FontIcon CalendarDays => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF073"
            };

            public static FontIcon CalendarMinus => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF272"
            };

            public static FontIcon CalendarPlus => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF271"
            };

            public static FontIcon CalendarXmark => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF273"
            };

            /// <summary>
            /// Each read allocates a new object. Code that reads ChartBar inside a loop or a
            /// frequently redrawn view creates one FontIcon per read, and keeping the result in a
            /// local once avoids the repeated allocations.
            /// </summary>
            public static FontIcon ChartBar => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF080"
            };

            /// <summary>
            /// Members are ordered by name, not by code point. The Chess entries run F43a, F43f,
            /// F441, F443, F445, F447, and the Circle entries after them drop back to F111 and
            /// F058.
            /// </summary>
            public static FontIcon ChessBishop => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF43a"
            };

            public static FontIcon ChessKing => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF43f"
            };

            public static FontIcon ChessKnight => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF441"
            };

            public static FontIcon ChessPawn => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF443"
            };

            public static FontIcon ChessQueen => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF445"
            };

            public static FontIcon ChessRook => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF447"
            };

            /// <summary>
            /// Symbol is assigned a string literal rather than a char literal. Code that joins it
            /// with other text, such as a label, gets the icon character and that text within a
            /// single string.
            /// </summary>
            public static FontIcon Circle => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF111"
            };

            public static FontIcon CircleCheck => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF058"
            };

            public static FontIcon CircleDot => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF192"
            };

            public static FontIcon CircleDown => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF358"
            };

            public static FontIcon CircleLeft => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF359"
            };

            public static FontIcon CirclePause => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF28b"
            };

            /// <summary>
            /// CirclePlay uses F144, while CirclePause and CircleStop use F28b and F28d. Related
            /// names are not given consecutive code points, so the escape for a new entry has to
            /// come from the font's own mapping and cannot be inferred from its neighbours.
            /// </summary>
            public static FontIcon CirclePlay => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF144"
            };

            public static FontIcon CircleQuestion => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF059"
            };

            public static FontIcon CircleRight => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF35a"
            };

            public static FontIcon CircleStop => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF28d"
            };

            public static FontIcon CircleUp => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF35b"
            };

            public static FontIcon CircleUser => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2bd"
            };

            /// <summary>
            /// The getter reads and writes no static field here. Concurrent reads from several
            /// threads never share an instance that this class holds, and this code needs no
            /// locking.
            /// </summary>
            public static FontIcon CircleXmark => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF057"
            };

            public static FontIcon Clipboard => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF328"
            };

            public static FontIcon Clock => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF017"
            };

            /// <summary>
            /// Clone is only an icon name. The property copies no existing FontIcon and simply
            /// constructs a new one with Symbol F24d, separate from Copy at F0c5.
            /// </summary>
            public static FontIcon Clone => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF24d"
            };

            public static FontIcon ClosedCaptioning => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF20a"
            };

            /// <summary>
            /// Comment, CommentDots and Comments are three separate single icons, at F075, F4ad and
            /// F086. The plural name does not return a collection.
            /// </summary>
            public static FontIcon Comment => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF075"
            };

            public static FontIcon CommentDots => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF4ad"
            };

            public static FontIcon Comments => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF086"
            };

            public static FontIcon Compass => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF14e"
            };

            public static FontIcon Copy => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0c5"
            };

            public static FontIcon Copyright => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1f9"
            };

            public static FontIcon CreditCard => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF09d"
            };

            public static FontIcon Envelope => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0e0"
            };

            public static FontIcon EnvelopeOpen => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2b6"
            };

            public static FontIcon Eye => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF06e"
            };

            public static FontIcon EyeSlash => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF070"
            };

            /// <summary>
            /// The Face entries mostly sit between F556 and F5c8. FaceSmile, FaceFrown and FaceMeh
            /// break from that range and use F118, F119 and F11a.
            /// </summary>
            public static FontIcon FaceAngry => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF556"
            };

            public static FontIcon FaceDizzy => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF567"
            };

            public static FontIcon FaceFlushed => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF579"
            };

            public static FontIcon FaceFrown => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF119"
            };

            public static FontIcon FaceFrownOpen => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF57a"
            };

            public static FontIcon FaceGrimace => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF57f"
            };

            public static FontIcon FaceGrin => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF580"
            };

            public static FontIcon FaceGrinBeam => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF582"
            };

            public static FontIcon FaceGrinBeamSweat => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF583"
            };

            public static FontIcon FaceGrinHearts => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF584"
            };

            public static FontIcon FaceGrinSquint => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF585"
            };

            public static FontIcon FaceGrinSquintTears => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF586"
            };

            public static FontIcon FaceGrinStars => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF587"
            };

            public static FontIcon FaceGrinTears => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF588"
            };

            public static FontIcon FaceGrinTongue => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF589"
            };

            public static FontIcon FaceGrinTongueSquint => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF58A"
            };

            public static FontIcon FaceGrinTongueWink => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF58B"
            };

            /// <summary>
            /// F581 appears after FaceGrinTongueWink at F58B because the list follows names.
            /// Ordered by code point, it would sit directly after FaceGrin at F580.
            /// </summary>
            public static FontIcon FaceGrinWide => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF581"
            };

            public static FontIcon FaceGrinWink => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF58C"
            };

            public static FontIcon FaceKiss => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF596"
            };

            public static FontIcon FaceKissBeam => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF597"
            };

            public static FontIcon FaceKissWinkHeart => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF598"
            };

            public static FontIcon FaceLaugh => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF599"
            };

            public static FontIcon FaceLaughBeam => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF59a"
            };

            public static FontIcon FaceLaughSquint => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF59b"
            };

            public static FontIcon FaceLaughWink => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF59c"
            };

            public static FontIcon FaceMeh => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF11a"
            };

            public static FontIcon FaceMehBlank => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5a4"
            };

            public static FontIcon FaceRollingEyes => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5a5"
            };

            public static FontIcon FaceSadCry => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5b3"
            };

            public static FontIcon FaceSadTear => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5b4"
            };

            public static FontIcon FaceSmile => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF118"
            };

            public static FontIcon FaceSmileBeam => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5b8"
            };

            public static FontIcon FaceSmileWink => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF4da"
            };

            public static FontIcon FaceSurprise => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5c2"
            };

            public static FontIcon FaceTired => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF5c8"
            };

            /// <summary>
            /// The name File matches System.IO.File. Inside Fa.Regular, an unqualified File
            /// resolves to this property first, so code within this class that needs the System.IO
            /// type has to write it fully qualified.
            /// </summary>
            public static FontIcon File => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF15b"
            };

            /// <summary>
            /// The typed File icons take nine consecutive code points. FilePdf, FileWord,
            /// FileExcel, FilePowerpoint, FileImage, FileZipper, FileAudio, FileVideo and FileCode
            /// run from F1c1 to F1c9, while File and FileLines use F15b and F15c.
            /// </summary>
            public static FontIcon FileAudio => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c7"
            };

            public static FontIcon FileCode => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c9"
            };

            public static FontIcon FileExcel => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c3"
            };

            public static FontIcon FileImage => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c5"
            };

            public static FontIcon FileLines => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF15c"
            };

            public static FontIcon FilePdf => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c1"
            };

            public static FontIcon FilePowerpoint => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c4"
            };

            public static FontIcon FileVideo => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c8"
            };

            public static FontIcon FileWord => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c2"
            };

            public static FontIcon FileZipper => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1c6"
            };

            public static FontIcon Flag => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF024"
            };

            public static FontIcon FloppyDisk => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0c7"
            };

            public static FontIcon Folder => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF07b"
            };

            public static FontIcon FolderClosed => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\ue185"
            };

            public static FontIcon FolderOpen => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF07c"
            };

            /// <summary>
            /// This property is an icon, not a font choice. It returns a FontIcon with Symbol F2b4
            /// like every other member and has no connection to the FontAwesome6Regular member of
            /// the nested FontIconFont type.
            /// </summary>
            public static FontIcon FontAwesome => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2b4"
            };

            public static FontIcon Futbol => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF1e3"
            };

            /// <summary>
            /// The property has no setter, so an assignment such as Fa.Regular.Gem = x does not
            /// compile. The icon can only be changed by editing the initializer here.
            /// </summary>
            public static FontIcon Gem => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF3a5"
            };

            public static FontIcon Hand => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF256"
            };

            public static FontIcon HandBackFist => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF255"
            };

            public static FontIcon HandLizard => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF258"
            };

            public static FontIcon HandPeace => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF25b"
            };

            public static FontIcon HandPointDown => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0a7"
            };

            /// <summary>
            /// HandPointer (F25a) and HandPointUp (F0a6) are different icons despite similar names.
            /// HandPointUp belongs with HandPointDown, HandPointLeft and HandPointRight, which
            /// occupy F0a4 to F0a7.
            /// </summary>
            public static FontIcon HandPointer => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF25a"
            };

            public static FontIcon HandPointLeft => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0a5"
            };

            public static FontIcon HandPointRight => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0a4"
            };

            public static FontIcon HandPointUp => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0a6"
            };

            public static FontIcon HandScissors => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF257"
            };

            /// <summary>
            /// The name ordering ignores case. Handshake, with a lowercase s, sits between
            /// HandScissors and HandSpock, and HandPointer comes between HandPointDown and
            /// HandPointLeft because d, e and l compare in that order.
            /// </summary>
            public static FontIcon Handshake => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF2b5"
            };

            public static FontIcon HandSpock => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF259"
            };

            public static FontIcon HardDrive => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF0a0"
            };

            /// <summary>
            /// Heart at F004 closes the list. Fa and Regular are both declared partial, so the
            /// compiler merges all partial declarations of each into one class, and a property name
            /// declared twice across those declarations is a compile error.
            /// </summary>
            public static FontIcon Heart => new FontIcon()
            {
                Font = FontIcon.FontIconFont.FontAwesome6Regular,
                Symbol = "\uF004"
            };
        }
    }
}

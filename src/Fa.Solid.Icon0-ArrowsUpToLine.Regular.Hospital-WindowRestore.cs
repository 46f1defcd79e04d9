using QuateRel.UI;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
    // Unicode: \u0030 "0"
    public static QuateRel.UI.FontIcon Icon0 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "0"}; }}
    // Unicode: \u0031 "1"
    public static QuateRel.UI.FontIcon Icon1 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "1"}; }}
    // Unicode: \u0032 "2"
    public static QuateRel.UI.FontIcon Icon2 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "2"}; }}
    // Unicode: \u0033 "3"
    public static QuateRel.UI.FontIcon Icon3 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "3"}; }}
    // Unicode: \u0034 "4"
    public static QuateRel.UI.FontIcon Icon4 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "4"}; }}
    // Unicode: \u0035 "5"
    public static QuateRel.UI.FontIcon Icon5 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "5"}; }}
    // Unicode: \u0036 "6"
    public static QuateRel.UI.FontIcon Icon6 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "6"}; }}
    // Unicode: \u0037 "7"
    public static QuateRel.UI.FontIcon Icon7 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "7"}; }}
    // Unicode: \u0038 "8"
    public static QuateRel.UI.FontIcon Icon8 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "8"}; }}
    // Unicode: \u0039 "9"
    public static QuateRel.UI.FontIcon Icon9 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "9"}; }}
    // Unicode: \u0041 "A"
    public static QuateRel.UI.FontIcon A { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "A"}; }}
    // Unicode: \uF2B9 ""
    public static QuateRel.UI.FontIcon AddressBook { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2B9"}; }}
    // Unicode: \uF2BB ""
    public static QuateRel.UI.FontIcon AddressCard { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2BB"}; }}
    // Unicode: \uF037 ""
    public static QuateRel.UI.FontIcon AlignCenter { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF037"}; }}
    // Unicode: \uF039 ""
    public static QuateRel.UI.FontIcon AlignJustify { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF039"}; }}
    // Unicode: \uF036 ""
    public static QuateRel.UI.FontIcon AlignLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF036"}; }}
    // Unicode: \uF038 ""
    public static QuateRel.UI.FontIcon AlignRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF038"}; }}
    // Unicode: \uF13D ""
    public static QuateRel.UI.FontIcon Anchor { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF13D"}; }}
    // Unicode: \uE4AA ""
    public static QuateRel.UI.FontIcon AnchorCircleCheck { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4AA"}; }}
    // Unicode: \uE4AB ""
    public static QuateRel.UI.FontIcon AnchorCircleExclamation { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4AB"}; }}
    // Unicode: \uE4AC ""
    public static QuateRel.UI.FontIcon AnchorCircleXmark { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4AC"}; }}
    // Unicode: \uE4AD ""
    public static QuateRel.UI.FontIcon AnchorLock { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4AD"}; }}
    // Unicode: \uF107 ""
    public static QuateRel.UI.FontIcon AngleDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF107"}; }}
    // Unicode: \uF104 ""
    public static QuateRel.UI.FontIcon AngleLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF104"}; }}
    // Unicode: \uF105 ""
    public static QuateRel.UI.FontIcon AngleRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF105"}; }}
    // Unicode: \uF103 ""
    public static QuateRel.UI.FontIcon AnglesDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF103"}; }}
    // Unicode: \uF100 ""
    public static QuateRel.UI.FontIcon AnglesLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF100"}; }}
    // Unicode: \uF101 ""
    public static QuateRel.UI.FontIcon AnglesRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF101"}; }}
    // Unicode: \uF102 ""
    public static QuateRel.UI.FontIcon AnglesUp { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF102"}; }}
    // Unicode: \uF106 ""
    public static QuateRel.UI.FontIcon AngleUp { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF106"}; }}
    // Unicode: \uF644 ""
    public static QuateRel.UI.FontIcon Ankh { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF644"}; }}
    // Unicode: \uF5D1 ""
    public static QuateRel.UI.FontIcon AppleWhole { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5D1"}; }}
    // Unicode: \uF557 ""
    public static QuateRel.UI.FontIcon Archway { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF557"}; }}
    // Unicode: \uF063 ""
    public static QuateRel.UI.FontIcon ArrowDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF063"}; }}
    // Unicode: \uF162 ""
    public static QuateRel.UI.FontIcon ArrowDown19 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF162"}; }}
    // Unicode: \uF886 ""
    public static QuateRel.UI.FontIcon ArrowDown91 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF886"}; }}
    // Unicode: \uF15D ""
    public static QuateRel.UI.FontIcon ArrowDownAZ { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF15D"}; }}
    // Unicode: \uF175 ""
    public static QuateRel.UI.FontIcon ArrowDownLong { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF175"}; }}
    // Unicode: \uF884 ""
    public static QuateRel.UI.FontIcon ArrowDownShortWide { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF884"}; }}
    // Unicode: \uE4AF ""
    public static QuateRel.UI.FontIcon ArrowDownUpAcrossLine { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4AF"}; }}
    // Unicode: \uE4B0 ""
    public static QuateRel.UI.FontIcon ArrowDownUpLock { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4B0"}; }}
    // Unicode: \uF160 ""
    public static QuateRel.UI.FontIcon ArrowDownWideShort { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF160"}; }}
    // Unicode: \uF881 ""
    public static QuateRel.UI.FontIcon ArrowDownZA { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF881"}; }}
    // Unicode: \uF060 ""
    public static QuateRel.UI.FontIcon ArrowLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF060"}; }}
    // Unicode: \uF177 ""
    public static QuateRel.UI.FontIcon ArrowLeftLong { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF177"}; }}
    // Unicode: \uF245 ""
    public static QuateRel.UI.FontIcon ArrowPointer { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF245"}; }}
    // Unicode: \uF061 ""
    public static QuateRel.UI.FontIcon ArrowRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF061"}; }}
    // Unicode: \uF0EC ""
    public static QuateRel.UI.FontIcon ArrowRightArrowLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0EC"}; }}
    // Unicode: \uF08B ""
    public static QuateRel.UI.FontIcon ArrowRightFromBracket { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF08B"}; }}
    // Unicode: \uF178 ""
    public static QuateRel.UI.FontIcon ArrowRightLong { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF178"}; }}
    // Unicode: \uF090 ""
    public static QuateRel.UI.FontIcon ArrowRightToBracket { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF090"}; }}
    // Unicode: \uE4B3 ""
    public static QuateRel.UI.FontIcon ArrowRightToCity { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4B3"}; }}
    // Unicode: \uF0E2 ""
    public static QuateRel.UI.FontIcon ArrowRotateLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0E2"}; }}
    // Unicode: \uF01E ""
    public static QuateRel.UI.FontIcon ArrowRotateRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF01E"}; }}
    // Unicode: \uE4B8 ""
    public static QuateRel.UI.FontIcon ArrowsDownToLine { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4B8"}; }}
    // Unicode: \uE4B9 ""
    public static QuateRel.UI.FontIcon ArrowsDownToPeople { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4B9"}; }}
    // Unicode: \uF07E ""
    public static QuateRel.UI.FontIcon ArrowsLeftRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF07E"}; }}
    // Unicode: \uE4BA ""
    public static QuateRel.UI.FontIcon ArrowsLeftRightToLine { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BA"}; }}
    // Unicode: \uF021 ""
    public static QuateRel.UI.FontIcon ArrowsRotate { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF021"}; }}
    // Unicode: \uE4BB ""
    public static QuateRel.UI.FontIcon ArrowsSpin { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BB"}; }}
    // Unicode: \uE4BC ""
    public static QuateRel.UI.FontIcon ArrowsSplitUpAndLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BC"}; }}
    // Unicode: \uE4BD ""
    public static QuateRel.UI.FontIcon ArrowsToCircle { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BD"}; }}
    // Unicode: \uE4BE ""
    public static QuateRel.UI.FontIcon ArrowsToDot { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BE"}; }}
    // Unicode: \uE4BF ""
    public static QuateRel.UI.FontIcon ArrowsToEye { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4BF"}; }}
    // Unicode: \uE4C0 ""
    public static QuateRel.UI.FontIcon ArrowsTurnRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4C0"}; }}
    // Unicode: \uE4C1 ""
    public static QuateRel.UI.FontIcon ArrowsTurnToDots { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4C1"}; }}
    // Unicode: \uF07D ""
    public static QuateRel.UI.FontIcon ArrowsUpDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF07D"}; }}
    // Unicode: \uF047 ""
    public static QuateRel.UI.FontIcon ArrowsUpDownLeftRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF047"}; }}
    // Unicode: \uE4C2 ""
    public static QuateRel.UI.FontIcon ArrowsUpToLine { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4C2"}; }}
        }

        public static partial class Regular
        {
    // Unicode: \uF0F8 ""
    public static QuateRel.UI.FontIcon Hospital { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF0F8"}; }}
    // Unicode: \uF254 ""
    public static QuateRel.UI.FontIcon Hourglass { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF254"}; }}
    // Unicode: \uF252 ""
    public static QuateRel.UI.FontIcon HourglassHalf { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF252"}; }}
    // Unicode: \uF2C1 ""
    public static QuateRel.UI.FontIcon IdBadge { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2C1"}; }}
    // Unicode: \uF2C2 ""
    public static QuateRel.UI.FontIcon IdCard { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2C2"}; }}
    // Unicode: \uF03E ""
    public static QuateRel.UI.FontIcon Image { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF03E"}; }}
    // Unicode: \uF302 ""
    public static QuateRel.UI.FontIcon Images { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF302"}; }}
    // Unicode: \uF11C ""
    public static QuateRel.UI.FontIcon Keyboard { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF11C"}; }}
    // Unicode: \uF094 ""
    public static QuateRel.UI.FontIcon Lemon { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF094"}; }}
    // Unicode: \uF1CD ""
    public static QuateRel.UI.FontIcon LifeRing { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF1CD"}; }}
    // Unicode: \uF0EB ""
    public static QuateRel.UI.FontIcon Lightbulb { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF0EB"}; }}
    // Unicode: \uF279 ""
    public static QuateRel.UI.FontIcon Map { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF279"}; }}
    // Unicode: \uF27A ""
    public static QuateRel.UI.FontIcon Message { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF27A"}; }}
    // Unicode: \uF3D1 ""
    public static QuateRel.UI.FontIcon MoneyBill1 { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF3D1"}; }}
    // Unicode: \uF186 ""
    public static QuateRel.UI.FontIcon Moon { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF186"}; }}
    // Unicode: \uF1EA ""
    public static QuateRel.UI.FontIcon Newspaper { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF1EA"}; }}
    // Unicode: \uF249 ""
    public static QuateRel.UI.FontIcon NoteSticky { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF249"}; }}
    // Unicode: \uF247 ""
    public static QuateRel.UI.FontIcon ObjectGroup { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF247"}; }}
    // Unicode: \uF248 ""
    public static QuateRel.UI.FontIcon ObjectUngroup { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF248"}; }}
    // Unicode: \uF1D8 ""
    public static QuateRel.UI.FontIcon PaperPlane { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF1D8"}; }}
    // Unicode: \uF0EA ""
    public static QuateRel.UI.FontIcon Paste { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF0EA"}; }}
    // Unicode: \uF044 ""
    public static QuateRel.UI.FontIcon PenToSquare { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF044"}; }}
    // Unicode: \uF022 ""
    public static QuateRel.UI.FontIcon RectangleList { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF022"}; }}
    // Unicode: \uF410 ""
    public static QuateRel.UI.FontIcon RectangleXmark { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF410"}; }}
    // Unicode: \uF25D ""
    public static QuateRel.UI.FontIcon Registered { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF25D"}; }}
    // Unicode: \uF14D ""
    public static QuateRel.UI.FontIcon ShareFromSquare { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF14D"}; }}
    // Unicode: \uF2DC ""
    public static QuateRel.UI.FontIcon Snowflake { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2DC"}; }}
    // Unicode: \uF0C8 ""
    public static QuateRel.UI.FontIcon Square { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF0C8"}; }}
    // Unicode: \uF150 ""
    public static QuateRel.UI.FontIcon SquareCaretDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF150"}; }}
    // Unicode: \uF191 ""
    public static QuateRel.UI.FontIcon SquareCaretLeft { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF191"}; }}
    // Unicode: \uF152 ""
    public static QuateRel.UI.FontIcon SquareCaretRight { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF152"}; }}
    // Unicode: \uF151 ""
    public static QuateRel.UI.FontIcon SquareCaretUp { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF151"}; }}
    // Unicode: \uF14A ""
    public static QuateRel.UI.FontIcon SquareCheck { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF14A"}; }}
    // Unicode: \uF45C ""
    public static QuateRel.UI.FontIcon SquareFull { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF45C"}; }}
    // Unicode: \uF146 ""
    public static QuateRel.UI.FontIcon SquareMinus { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF146"}; }}
    // Unicode: \uF0FE ""
    public static QuateRel.UI.FontIcon SquarePlus { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF0FE"}; }}
    // Unicode: \uF005 ""
    public static QuateRel.UI.FontIcon Star { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF005"}; }}
    // Unicode: \uF089 ""
    public static QuateRel.UI.FontIcon StarHalf { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF089"}; }}
    // Unicode: \uF5C0 ""
    public static QuateRel.UI.FontIcon StarHalfStroke { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF5C0"}; }}
    // Unicode: \uF185 ""
    public static QuateRel.UI.FontIcon Sun { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF185"}; }}
    // Unicode: \uF165 ""
    public static QuateRel.UI.FontIcon ThumbsDown { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF165"}; }}
    // Unicode: \uF164 ""
    public static QuateRel.UI.FontIcon ThumbsUp { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF164"}; }}
    // Unicode: \uF2ED ""
    public static QuateRel.UI.FontIcon TrashCan { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2ED"}; }}
    // Unicode: \uF007 ""
    public static QuateRel.UI.FontIcon User { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF007"}; }}
    // Unicode: \uF2D0 ""
    public static QuateRel.UI.FontIcon WindowMaximize { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2D0"}; }}
    // Unicode: \uF2D1 ""
    public static QuateRel.UI.FontIcon WindowMinimize { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2D1"}; }}
    // Unicode: \uF2D2 ""
    public static QuateRel.UI.FontIcon WindowRestore { get {  return new QuateRel.UI.FontIcon() { Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Regular, Symbol = "\uF2D2"}; }}
        }
    }
}

/*
 * Supplies ready-made icon descriptors: each static property under Fa.Solid builds a new
 * UI.FontIcon whose Font is FontIconFont.FontAwesome6Solid and whose Symbol is a one-character
 * string. Nothing is cached and no state is shared, because every property is expression-bodied,
 * so each read runs its initializer again and returns a separately built FontIcon. Callers read a
 * property such as Fa.Solid.Calendar and use the result directly, with no setup step and no call
 * order to respect. Fa and Solid are static, so they cannot be instantiated and their members are
 * reached only through the type names.
 */
namespace QuateRel;

public static partial class Fa
{
    public static partial class Solid
	{
		/// <summary>
		/// The =&gt; makes this a get-only property rather than a static field initialized once, so
		/// reading Fa.Solid.Bug twice runs new() twice and gives two separately built FontIcon
		/// values with the same Font and Symbol. new() names no type because C# takes it from the
		/// declared property type UI.FontIcon, and the object initializer then assigns Font and
		/// Symbol. Because each read builds afresh, code that reads one of these icons many times,
		/// for example inside a loop, can hold it in a local to avoid repeated construction.
		/// </summary>
		public static UI.FontIcon Bug => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF188"};
		public static UI.FontIcon Bugs => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D0"};
		public static UI.FontIcon BugSlash => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE490"};
		public static UI.FontIcon Building => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1AD"};
		public static UI.FontIcon BuildingCircleArrowRight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D1"};
		public static UI.FontIcon BuildingCircleCheck => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D2"};
		public static UI.FontIcon BuildingCircleExclamation => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D3"};
		public static UI.FontIcon BuildingCircleXmark => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D4"};
		/// <summary>
		/// BuildingColumns follows the four BuildingCircle entries because, ignoring case,
		/// buildingci sorts before buildingco.
		/// </summary>
		public static UI.FontIcon BuildingColumns => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF19C"};
		public static UI.FontIcon BuildingFlag => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D5"};
		public static UI.FontIcon BuildingLock => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D6"};
		public static UI.FontIcon BuildingNgo => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D7"};
		/// <summary>
		/// Property names must stay unique within Solid, including any other partial declarations
		/// of it, since a second member with the same name is a compile error. The name affects
		/// nothing at run time; only the Symbol value differs between entries.
		/// </summary>
		public static UI.FontIcon BuildingShield => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D8"};
		public static UI.FontIcon BuildingUn => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4D9"};
		public static UI.FontIcon BuildingUser => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4DA"};
		public static UI.FontIcon BuildingWheat => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4DB"};
		public static UI.FontIcon Bullhorn => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A1"};
		public static UI.FontIcon Bullseye => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF140"};
		public static UI.FontIcon Burger => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF805"};
		public static UI.FontIcon Burst => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4DC"};
		public static UI.FontIcon Bus => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF207"};
		/// <summary>
		/// Entries follow case-insensitive alphabetical order of the property name. BusinessTime
		/// comes before BusSimple because, ignoring case, their fourth letters compare i before s,
		/// whereas an ordinal comparison would put the capital S of BusSimple first. Order has no
		/// effect on behaviour, but keeping it makes duplicates and gaps easy to spot.
		/// </summary>
		public static UI.FontIcon BusinessTime => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF64A"};
		public static UI.FontIcon BusSimple => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF55E"};
		public static UI.FontIcon C => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "C"};
		public static UI.FontIcon CableCar => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7DA"};
		public static UI.FontIcon CakeCandles => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1FD"};
		public static UI.FontIcon Calculator => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1EC"};
		public static UI.FontIcon Calendar => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF133"};
		public static UI.FontIcon CalendarCheck => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF274"};
		public static UI.FontIcon CalendarDay => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF783"};
		public static UI.FontIcon CalendarDays => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF073"};
		public static UI.FontIcon CalendarMinus => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF272"};
		public static UI.FontIcon CalendarPlus => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF271"};
		public static UI.FontIcon CalendarWeek => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF784"};
		public static UI.FontIcon CalendarXmark => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF273"};
		public static UI.FontIcon Camera => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF030"};
		public static UI.FontIcon CameraRetro => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF083"};
		public static UI.FontIcon CameraRotate => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE0D8"};
		public static UI.FontIcon Campground => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6BB"};
		public static UI.FontIcon CandyCane => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF786"};
		public static UI.FontIcon Cannabis => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF55F"};
		public static UI.FontIcon Capsules => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF46B"};
		public static UI.FontIcon Car => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1B9"};
		/// <summary>
		/// Caravan sits before CarBattery by the same case-insensitive rule: comparing caravan with
		/// carbattery, the fourth letters are a and b.
		/// </summary>
		public static UI.FontIcon Caravan => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF8FF"};
		public static UI.FontIcon CarBattery => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5DF"};
		public static UI.FontIcon CarBurst => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5E1"};
		/// <summary>
		/// CaretDown follows CarBurst because, ignoring case, carb sorts before care. The four
		/// Caret entries then run Down, Left, Right, Up.
		/// </summary>
		public static UI.FontIcon CaretDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0D7"};
		public static UI.FontIcon CaretLeft => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0D9"};
		public static UI.FontIcon CaretRight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0DA"};
		public static UI.FontIcon CaretUp => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0D8"};
		/// <summary>
		/// CarOn comes after the Caret group, since caro sorts after care. It comes before CarRear
		/// because the fourth letters of caron and carrear compare o before r.
		/// </summary>
		public static UI.FontIcon CarOn => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4DD"};
		public static UI.FontIcon CarRear => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5DE"};
		public static UI.FontIcon Carrot => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF787"};
		public static UI.FontIcon CarSide => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5E4"};
		public static UI.FontIcon CartArrowDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF218"};
		public static UI.FontIcon CartFlatbed => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF474"};
		public static UI.FontIcon CartFlatbedSuitcase => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF59D"};
		public static UI.FontIcon CartPlus => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF217"};
		public static UI.FontIcon CartShopping => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF07A"};
		/// <summary>
		/// CarTunnel follows the five Cart entries because, ignoring case, carts sorts before
		/// cartu.
		/// </summary>
		public static UI.FontIcon CarTunnel => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4DE"};
		public static UI.FontIcon CashRegister => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF788"};
		public static UI.FontIcon Cat => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6BE"};
		public static UI.FontIcon CediSign => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE0DF"};
		public static UI.FontIcon CentSign => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE3F5"};
		public static UI.FontIcon Certificate => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A3"};
		public static UI.FontIcon Chair => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6C0"};
		public static UI.FontIcon Chalkboard => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF51B"};
		public static UI.FontIcon ChalkboardUser => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF51C"};
		public static UI.FontIcon ChampagneGlasses => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF79F"};
		public static UI.FontIcon ChargingStation => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5E7"};
		public static UI.FontIcon ChartArea => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1FE"};
		public static UI.FontIcon ChartBar => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF080"};
		public static UI.FontIcon ChartColumn => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE0E3"};
		public static UI.FontIcon ChartGantt => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE0E4"};
		public static UI.FontIcon ChartLine => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF201"};
		public static UI.FontIcon ChartPie => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF200"};
		public static UI.FontIcon ChartSimple => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE473"};
		public static UI.FontIcon Check => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF00C"};
		public static UI.FontIcon CheckDouble => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF560"};
		public static UI.FontIcon CheckToSlot => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF772"};
		public static UI.FontIcon Cheese => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7EF"};
		public static UI.FontIcon Chess => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF439"};
		public static UI.FontIcon ChessBishop => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF43A"};
		public static UI.FontIcon ChessBoard => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF43C"};
		public static UI.FontIcon ChessKing => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF43F"};
		public static UI.FontIcon ChessKnight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF441"};
		public static UI.FontIcon ChessPawn => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF443"};
		public static UI.FontIcon ChessQueen => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF445"};
		public static UI.FontIcon ChessRook => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF447"};
		public static UI.FontIcon ChevronDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF078"};
		public static UI.FontIcon ChevronLeft => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF053"};
		public static UI.FontIcon ChevronRight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF054"};
		public static UI.FontIcon ChevronUp => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF077"};
		public static UI.FontIcon Child => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1AE"};
		public static UI.FontIcon ChildCombatant => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E0"};
		public static UI.FontIcon ChildDress => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE59C"};
		public static UI.FontIcon ChildReaching => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE59D"};
		/// <summary>
		/// Children is placed after ChildReaching rather than beside Child. Ignoring case, the two
		/// names share childre, and the next letters compare a before n.
		/// </summary>
		public static UI.FontIcon Children => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E1"};
		public static UI.FontIcon Church => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF51D"};
		/// <summary>
		/// Circle starts the run of names with that prefix. The bare name sorts first because a
		/// string that is a prefix of another compares lower.
		/// </summary>
		public static UI.FontIcon Circle => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF111"};
		public static UI.FontIcon CircleArrowDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0AB"};
		public static UI.FontIcon CircleArrowLeft => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A8"};
		public static UI.FontIcon CircleArrowRight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0A9"};
		public static UI.FontIcon CircleArrowUp => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0AA"};
		public static UI.FontIcon CircleCheck => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF058"};
		public static UI.FontIcon CircleChevronDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF13A"};
		public static UI.FontIcon CircleChevronLeft => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF137"};
		public static UI.FontIcon CircleChevronRight => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF138"};
		public static UI.FontIcon CircleChevronUp => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF139"};
		public static UI.FontIcon CircleDollarToSlot => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4B9"};
		public static UI.FontIcon CircleDot => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF192"};
		public static UI.FontIcon CircleDown => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF358"};
		public static UI.FontIcon CircleExclamation => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF06A"};
		public static UI.FontIcon CircleH => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF47E"};
		public static UI.FontIcon CircleHalfStroke => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF042"};
		/// <summary>
		/// CircleInfo is the last entry here and follows CircleHalfStroke because i sorts after h.
		/// An entry added past it keeps the listing consistent only if it follows the same
		/// case-insensitive order.
		/// </summary>
		public static UI.FontIcon CircleInfo => new() {Font = UI.FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF05A"};
    }
}

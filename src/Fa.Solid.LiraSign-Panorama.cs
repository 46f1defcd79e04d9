namespace QuateRel;

public static partial class Fa
{
	public static partial class Solid
	{
		/// <summary>
		/// The =&gt; body is a getter, not a cached field, so every read of LiraSign runs the
		/// initializer again and yields a fresh FontIcon; setting Symbol on one result leaves every
		/// later read unchanged.
		/// </summary>
		public static QuateRel.UI.FontIcon LiraSign => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF195"
		};

		/// <summary>
		/// The initializer assigns Font and then Symbol right after the parameterless constructor
		/// runs, so whatever values that constructor gives these two properties are overwritten
		/// before the caller sees the object.
		/// </summary>
		public static QuateRel.UI.FontIcon List => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF03A"
		};

		public static QuateRel.UI.FontIcon ListCheck => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF0AE"
		};

		public static QuateRel.UI.FontIcon ListOl => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF0CB"
		};

		/// <summary>
		/// Members follow case-insensitive alphabetical order by name: ListOl comes before ListUl
		/// because o &lt; u, and a new icon keeps that order when placed by its name.
		/// </summary>
		public static QuateRel.UI.FontIcon ListUl => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF0CA"
		};

		/// <summary>
		/// Codes starting with E, like E1D3, and with F both appear; the getter treats them alike,
		/// and only the literal stored in Symbol differs.
		/// </summary>
		public static QuateRel.UI.FontIcon LitecoinSign => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1D3"
		};

		/// <summary>
		/// Renaming this property changes the member callers bind to, while the Symbol literal
		/// alone decides which character is stored; the two are linked only inside this
		/// initializer.
		/// </summary>
		public static QuateRel.UI.FontIcon LocationArrow => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF124"
		};

		public static QuateRel.UI.FontIcon LocationCrosshairs => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF601"
		};

		public static QuateRel.UI.FontIcon LocationDot => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3C5"
		};

		public static QuateRel.UI.FontIcon LocationPin => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF041"
		};

		public static QuateRel.UI.FontIcon LocationPinLock => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE51F"
		};

		/// <summary>
		/// Lock holds F023 and LockOpen below holds F3C1; the open variant is a separate character,
		/// not a setting on the same FontIcon.
		/// </summary>
		public static QuateRel.UI.FontIcon Lock => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF023"
		};

		public static QuateRel.UI.FontIcon LockOpen => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3C1"
		};

		/// <summary>
		/// Locust sorts after LockOpen because the fourth letters compare k &lt; u, even though its
		/// code E520 is numerically lower than F3C1.
		/// </summary>
		public static QuateRel.UI.FontIcon Locust => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE520"
		};

		public static QuateRel.UI.FontIcon Lungs => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF604"
		};

		public static QuateRel.UI.FontIcon LungsVirus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE067"
		};

		/// <summary>
		/// Symbol is the literal capital letter M rather than an escape; it is still a
		/// one-character string, so Symbol.Length is 1 as for the escaped entries.
		/// </summary>
		public static QuateRel.UI.FontIcon M => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "M"
		};

		/// <summary>
		/// Magnet comes before MagnifyingGlass because the names first differ at the fifth letter,
		/// where e &lt; i.
		/// </summary>
		public static QuateRel.UI.FontIcon Magnet => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF076"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlass => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF002"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlassArrowRight => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE521"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlassChart => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE522"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlassDollar => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF688"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlassLocation => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF689"
		};

		/// <summary>
		/// MagnifyingGlassMinus holds F010 and MagnifyingGlassPlus holds F00E; neither is computed
		/// from the base icon's F002, each is its own literal.
		/// </summary>
		public static QuateRel.UI.FontIcon MagnifyingGlassMinus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF010"
		};

		public static QuateRel.UI.FontIcon MagnifyingGlassPlus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF00E"
		};

		public static QuateRel.UI.FontIcon ManatSign => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1D5"
		};

		/// <summary>
		/// Map, MapLocation and MapLocationDot share a name prefix but are unrelated getters, so
		/// changing F279 here leaves F59F and F5A0 untouched.
		/// </summary>
		public static QuateRel.UI.FontIcon Map => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF279"
		};

		public static QuateRel.UI.FontIcon MapLocation => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF59F"
		};

		public static QuateRel.UI.FontIcon MapLocationDot => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5A0"
		};

		public static QuateRel.UI.FontIcon MapPin => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF276"
		};

		/// <summary>
		/// Marker sorts before Mars because the fourth letters compare k &lt; s.
		/// </summary>
		public static QuateRel.UI.FontIcon Marker => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5A1"
		};

		public static QuateRel.UI.FontIcon Mars => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF222"
		};

		/// <summary>
		/// MarsAndVenus comes before MarsAndVenusBurst because a name that is a prefix of another
		/// sorts first.
		/// </summary>
		public static QuateRel.UI.FontIcon MarsAndVenus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF224"
		};

		public static QuateRel.UI.FontIcon MarsAndVenusBurst => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE523"
		};

		public static QuateRel.UI.FontIcon MarsDouble => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF227"
		};

		public static QuateRel.UI.FontIcon MarsStroke => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF229"
		};

		public static QuateRel.UI.FontIcon MarsStrokeRight => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF22B"
		};

		public static QuateRel.UI.FontIcon MarsStrokeUp => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF22A"
		};

		public static QuateRel.UI.FontIcon MartiniGlass => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF57B"
		};

		public static QuateRel.UI.FontIcon MartiniGlassCitrus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF561"
		};

		/// <summary>
		/// F000 is an ordinary code here, not a default or placeholder; like every Symbol it is an
		/// explicit literal assigned after construction.
		/// </summary>
		public static QuateRel.UI.FontIcon MartiniGlassEmpty => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF000"
		};

		public static QuateRel.UI.FontIcon Mask => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF6FA"
		};

		public static QuateRel.UI.FontIcon MaskFace => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1D7"
		};

		/// <summary>
		/// Case-insensitive order puts MasksTheater before MaskVentilator since s &lt; v; an
		/// ordinal, case-sensitive sort would swap them because 'V' (0x56) is below 's' (0x73).
		/// </summary>
		public static QuateRel.UI.FontIcon MasksTheater => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF630"
		};

		public static QuateRel.UI.FontIcon MaskVentilator => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE524"
		};

		public static QuateRel.UI.FontIcon MattressPillow => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE525"
		};

		/// <summary>
		/// Maximize holds F31E while Minimize further down holds F78C; paired names do not imply
		/// paired or nearby codes.
		/// </summary>
		public static QuateRel.UI.FontIcon Maximize => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF31E"
		};

		public static QuateRel.UI.FontIcon Medal => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5A2"
		};

		public static QuateRel.UI.FontIcon Memory => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF538"
		};

		public static QuateRel.UI.FontIcon Menorah => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF676"
		};

		public static QuateRel.UI.FontIcon Mercury => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF223"
		};

		public static QuateRel.UI.FontIcon Message => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF27A"
		};

		public static QuateRel.UI.FontIcon Meteor => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF753"
		};

		public static QuateRel.UI.FontIcon Microchip => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF2DB"
		};

		/// <summary>
		/// Microphone and MicrophoneSlash hold the adjacent codes F130 and F131, yet nothing links
		/// them; editing one literal never shifts the other.
		/// </summary>
		public static QuateRel.UI.FontIcon Microphone => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF130"
		};

		public static QuateRel.UI.FontIcon MicrophoneLines => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3C9"
		};

		public static QuateRel.UI.FontIcon MicrophoneLinesSlash => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF539"
		};

		public static QuateRel.UI.FontIcon MicrophoneSlash => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF131"
		};

		public static QuateRel.UI.FontIcon Microscope => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF610"
		};

		public static QuateRel.UI.FontIcon MillSign => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1ED"
		};

		/// <summary>
		/// Minimize precedes Minus because, after the shared "Min", the next letters compare i &lt;
		/// u.
		/// </summary>
		public static QuateRel.UI.FontIcon Minimize => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF78C"
		};

		public static QuateRel.UI.FontIcon Minus => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF068"
		};

		public static QuateRel.UI.FontIcon Mitten => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF7B5"
		};

		public static QuateRel.UI.FontIcon Mobile => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3CE"
		};

		public static QuateRel.UI.FontIcon MobileButton => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF10B"
		};

		public static QuateRel.UI.FontIcon MobileRetro => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE527"
		};

		public static QuateRel.UI.FontIcon MobileScreen => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3CF"
		};

		public static QuateRel.UI.FontIcon MobileScreenButton => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3CD"
		};

		public static QuateRel.UI.FontIcon MoneyBill => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF0D6"
		};

		/// <summary>
		/// The digit in MoneyBill1 is part of the identifier, which C# allows after the first
		/// character; MoneyBill1Wave sorts before MoneyBills because '1' (0x31) precedes 's'.
		/// </summary>
		public static QuateRel.UI.FontIcon MoneyBill1 => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF3D1"
		};

		public static QuateRel.UI.FontIcon MoneyBill1Wave => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53B"
		};

		/// <summary>
		/// MoneyBills precedes MoneyBillTransfer since, ignoring case, s &lt; t at the letter after
		/// "MoneyBill".
		/// </summary>
		public static QuateRel.UI.FontIcon MoneyBills => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1F3"
		};

		public static QuateRel.UI.FontIcon MoneyBillTransfer => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE528"
		};

		public static QuateRel.UI.FontIcon MoneyBillTrendUp => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE529"
		};

		public static QuateRel.UI.FontIcon MoneyBillWave => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53A"
		};

		public static QuateRel.UI.FontIcon MoneyBillWheat => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52A"
		};

		public static QuateRel.UI.FontIcon MoneyCheck => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53C"
		};

		public static QuateRel.UI.FontIcon MoneyCheckDollar => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53D"
		};

		public static QuateRel.UI.FontIcon Monument => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5A6"
		};

		public static QuateRel.UI.FontIcon Moon => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF186"
		};

		public static QuateRel.UI.FontIcon MortarPestle => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5A7"
		};

		public static QuateRel.UI.FontIcon Mosque => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF678"
		};

		/// <summary>
		/// Mosquito and MosquitoNet hold consecutive codes E52B and E52C, and the prefix rule puts
		/// the shorter name first.
		/// </summary>
		public static QuateRel.UI.FontIcon Mosquito => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52B"
		};

		public static QuateRel.UI.FontIcon MosquitoNet => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52C"
		};

		public static QuateRel.UI.FontIcon Motorcycle => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF21C"
		};

		public static QuateRel.UI.FontIcon Mound => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52D"
		};

		public static QuateRel.UI.FontIcon Mountain => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF6FC"
		};

		public static QuateRel.UI.FontIcon MountainCity => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52E"
		};

		public static QuateRel.UI.FontIcon MountainSun => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE52F"
		};

		public static QuateRel.UI.FontIcon MugHot => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF7B6"
		};

		public static QuateRel.UI.FontIcon MugSaucer => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF0F4"
		};

		public static QuateRel.UI.FontIcon Music => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF001"
		};

		/// <summary>
		/// Like M, the Symbol is the plain letter N, a one-character string carrying the same Font
		/// as the escaped icons.
		/// </summary>
		public static QuateRel.UI.FontIcon N => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "N"
		};

		public static QuateRel.UI.FontIcon NairaSign => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1F6"
		};

		public static QuateRel.UI.FontIcon NetworkWired => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF6FF"
		};

		public static QuateRel.UI.FontIcon Neuter => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF22C"
		};

		public static QuateRel.UI.FontIcon Newspaper => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF1EA"
		};

		/// <summary>
		/// Notdef precedes NotEqual under case-insensitive order (d &lt; e); an ordinal comparison
		/// would put NotEqual first because 'E' (0x45) is below 'd' (0x64).
		/// </summary>
		public static QuateRel.UI.FontIcon Notdef => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE1FE"
		};

		public static QuateRel.UI.FontIcon NotEqual => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53E"
		};

		public static QuateRel.UI.FontIcon NotesMedical => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF481"
		};

		/// <summary>
		/// NotesMedical comes before NoteSticky: compared without case, both begin with "notes",
		/// and the next letters m &lt; t decide.
		/// </summary>
		public static QuateRel.UI.FontIcon NoteSticky => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF249"
		};

		/// <summary>
		/// Symbol is the capital letter O (U+004F), not the digit zero; replacing it with "0" would
		/// store a different character.
		/// </summary>
		public static QuateRel.UI.FontIcon O => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "O"
		};

		public static QuateRel.UI.FontIcon ObjectGroup => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF247"
		};

		public static QuateRel.UI.FontIcon ObjectUngroup => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF248"
		};

		public static QuateRel.UI.FontIcon OilCan => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF613"
		};

		public static QuateRel.UI.FontIcon OilWell => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE532"
		};

		public static QuateRel.UI.FontIcon Om => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF679"
		};

		public static QuateRel.UI.FontIcon Otter => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF700"
		};

		public static QuateRel.UI.FontIcon Outdent => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF03B"
		};

		/// <summary>
		/// P is the last of the four letter-valued members, M, N, O and P, each of which sets
		/// Symbol to the single letter of its own name.
		/// </summary>
		public static QuateRel.UI.FontIcon P => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "P"
		};

		public static QuateRel.UI.FontIcon Pager => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF815"
		};

		public static QuateRel.UI.FontIcon Paintbrush => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF1FC"
		};

		public static QuateRel.UI.FontIcon PaintRoller => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF5AA"
		};

		/// <summary>
		/// Palette sorts before Pallet because their fourth letters compare e &lt; l.
		/// </summary>
		public static QuateRel.UI.FontIcon Palette => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF53F"
		};

		public static QuateRel.UI.FontIcon Pallet => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uF482"
		};

		/// <summary>
		/// Panorama is the last member and holds E209; since each getter stands alone, a new icon
		/// needs only its own property, placed by name to keep the order.
		/// </summary>
		public static QuateRel.UI.FontIcon Panorama => new QuateRel.UI.FontIcon
		{
			Font = QuateRel.UI.FontIcon.FontIconFont.FontAwesome6Solid,
			Symbol = "\uE209"
		};
	}
}

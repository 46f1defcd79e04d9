using UnityEngine;

namespace QuateRel
{
	/// <summary>
	/// Being static, the class cannot be instantiated. Every member is reached as I.Name, and the
	/// backing fields are set once when the type is first initialized.
	/// </summary>
	public static class I
	{
		public static string API { get; } = "\uE90F";

		/// <summary>
		/// Primary and secondary partners are linked by name, not by code. AssignRoutePrimaryColor
		/// is U+E96E while its secondary partner is the lower U+E96D, yet DepotInPrimaryColor
		/// (U+E96A) sits below its partner (U+E96B). Code order therefore says nothing about which
		/// member of a pair is which.
		/// </summary>
		public static string AssignRoutePrimaryColor { get; } = "\uE96E";

		public static string AssignRouteSecondaryColor { get; } = "\uE96D";

		public static string Asterisk { get; } = "\uE957";

		public static string BackAndForth { get; } = "\uE963";

		public static string Beep2 { get; } = "\uE923";

		public static string BusMin { get; } = "\uE919";

		public static string Card { get; } = "\uE971";

		public static string CaretRight { get; } = "\uE92C";

		public static string CaretRightSolid { get; } = "\uE92D";

		public static string Cargo { get; } = "\uE94F";

		public static string City1 { get; } = "\uE912";

		public static string City2 { get; } = "\uE913";

		public static string CityMin { get; } = "\uE91B";

		public static string Close { get; } = "\uE949";

		public static string Cloud { get; } = "\uE969";

		public static string CloudSolid { get; } = "\uE968";

		public static string Conveyor { get; } = "\uE93F";

		public static string ConveyorRound { get; } = "\uE948";

		public static string Cube { get; } = "\uE910";

		public static string DepotBus { get; } = "\uE940";

		public static string DepotInCancelSecondaryColor { get; } = "\uE973";

		public static string DepotInPrimaryColor { get; } = "\uE96A";

		public static string DepotInSecondaryColor { get; } = "\uE96B";

		public static string DepotOutCancelSecondaryColor { get; } = "\uE972";

		public static string DepotOutPrimaryColor { get; } = "\uE96F";

		public static string DepotOutSecondaryColor { get; } = "\uE96C";

		public static string DepotTrain { get; } = "\uE941";

		public static string Diesel { get; } = "\uE929";

		public static string Dynamite { get; } = "\uE942";

		public static string Dynamite2 { get; } = "\uE943";

		public static string Electric { get; } = "\uE92A";

		public static string Electrification { get; } = "\uE944";

		public static string Error { get; } = "\uE953";

		public static string ExperimentalSmall { get; } = "\uE979";

		public static string Eye { get; } = "\uE91E";

		public static string Eye2 { get; } = "\uE921";

		/// <summary>
		/// Eye2 and Eye22 are separate entries with codes U+E921 and U+E91F; Eye22 sorts after Eye2
		/// by name but has the lower code.
		/// </summary>
		public static string Eye22 { get; } = "\uE91F";

		public static string Factory { get; } = "\uE945";

		public static string Filter { get; } = "\uE954";

		public static string Fleet { get; } = "\uE951";

		public static string GasolineSmall { get; } = "\uE97A";

		public static string Gift { get; } = "\uE974";

		public static string Glass { get; } = "\uE906";

		public static string Grid { get; } = "\uE970";

		public static string Home { get; } = "\uE922";

		/// <summary>
		/// Members are listed alphabetically by name, ignoring case, so IcRight follows Icon3. The
		/// codes do not follow that order: IcApply1 is U+E90C while the next entry, IcBack3, is
		/// U+E901.
		/// </summary>
		public static string IcApply1 { get; } = "\uE90C";

		public static string IcBack3 { get; } = "\uE901";

		public static string IcLeft { get; } = "\uE909";

		public static string IcLight { get; } = "\uE902";

		public static string IcMoon { get; } = "\uE90A";

		public static string IcNone { get; } = "\uE90D";

		public static string Icon1 { get; } = "\uE926";

		public static string Icon2 { get; } = "\uE924";

		public static string Icon3 { get; } = "\uE925";

		public static string IcRight { get; } = "\uE908";

		public static string IcRotate { get; } = "\uE91D";

		public static string IcRound1 { get; } = "\uE900";

		public static string IcStar { get; } = "\uE90E";

		public static string IcSun { get; } = "\uE90B";

		public static string IndicatorBus { get; } = "\uE966";

		public static string IndicatorDepot { get; } = "\uE94A";

		public static string IndicatorLab { get; } = "\uE960";

		public static string Info { get; } = "\uE955";

		public static string InfoCircle { get; } = "\uE95F";

		public static string Laboratory { get; } = "\uE94C";

		public static string Light2 { get; } = "\uE903";

		public static string LightTrain { get; } = "\uE946";

		public static string Lock { get; } = "\uE914";

		public static string Mine { get; } = "\uE94D";

		public static string Next2 { get; } = "\uE920";

		public static string NonStop { get; } = "\uE962";

		public static string Npp { get; } = "\uE92B";

		public static string Pause { get; } = "\uE92E";

		public static string Pipes { get; } = "\uE935";

		public static string Place { get; } = "\uE917";

		public static string Play { get; } = "\uE947";

		public static string Polish { get; } = "\uE904";

		public static string Population { get; } = "\uE911";

		public static string Rail { get; } = "\uE936";

		public static string Reflection { get; } = "\uE905";

		public static string RegionLocked { get; } = "\uE916";

		public static string Road { get; } = "\uE937";

		/// <summary>
		/// The compiler does not check an escape against any font. A code point that no glyph is
		/// mapped to still compiles, yielding a string that renders only as the font's fallback.
		/// </summary>
		public static string ServiceIntervalPrimaryColor { get; } = "\uE975";

		public static string ServiceIntervalSecondaryColor { get; } = "\uE976";

		public static string Settings1 { get; } = "\uE907";

		public static string Sort { get; } = "\uE956";

		public static string SortReversed { get; } = "\uE959";

		public static string Spinner { get; } = "\uE95D";

		public static string StateDepot { get; } = "\uE958";

		public static string Station { get; } = "\uE915";

		public static string StationBus { get; } = "\uE938";

		public static string StationTrain { get; } = "\uE939";

		public static string Steam { get; } = "\uE928";

		public static string Storage { get; } = "\uE94E";

		public static string SwitchDirection { get; } = "\uE95E";

		public static string Terra1 { get; } = "\uE93A";

		public static string Terra2 { get; } = "\uE93B";

		public static string Terra3 { get; } = "\uE93C";

		public static string TiltShift { get; } = "\uE918";

		public static string ToolbarBuildings { get; } = "\uE927";

		public static string ToolbarConveyor { get; } = "\uE94B";

		public static string ToolbarConveyorClear { get; } = "\uE965";

		public static string ToolbarConveyorDevice { get; } = "\uE950";

		public static string ToolbarDemolish { get; } = "\uE933";

		public static string ToolbarElectricity { get; } = "\uE932";

		public static string ToolbarOtherObjectInformation { get; } = "\uE95A";

		/// <summary>
		/// ToolbarOtherObjectInformation, 2 and 3 take consecutive codes U+E95A to U+E95C. The
		/// class offers no indexed access, so each is reached by its own name.
		/// </summary>
		public static string ToolbarOtherObjectInformation2 { get; } = "\uE95B";

		public static string ToolbarOtherObjectInformation3 { get; } = "\uE95C";

		public static string ToolbarRail { get; } = "\uE931";

		public static string ToolbarRecycle { get; } = "\uE964";

		public static string ToolbarRoad { get; } = "\uE930";

		public static string TrafficLight { get; } = "\uE91C";

		public static string TrainMin { get; } = "\uE91A";

		public static string Trees { get; } = "\uE93D";

		public static string TriangleDown { get; } = "\uE92F";

		public static string TriangleUp { get; } = "\uE934";

		public static string VehiceUnit { get; } = "\uE961";

		public static string VehicleReplacement { get; } = "\uE967";

		public static string Warning { get; } = "\uE952";

		public static string Wires { get; } = "\uE93E";

		public static string WrenchOutlinedPrimaryColor { get; } = "\uE977";

		public static string WrenchOutlinedSecondaryColor { get; } = "\uE978";
	}
}

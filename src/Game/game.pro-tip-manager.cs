/*
 * Keeps a list of localization keys for pro tips, each with optional format arguments, and returns
 * a random one as a formatted localized string.
 */
using System.Collections.Generic;
using QuateRel.Localization;

namespace QuateRel.Game
{
	public class ProTipManager : LazyManager<ProTipManager>
	{
		private readonly List<(string Key, string[] FormatArgs)> _proTips = new List<(string, string[])>();

		public string GetRandomProTip()
		{
			var (key, array) = _proTips.Random();
			// The localized template is looked up on each call, so tips follow the current locale;
			// the stored arguments fill its placeholders.
			return string.Format(LazyManager<LocaleManager>.Current.Locale.GetString(key), array);
		}

		/// <summary>
		/// Registers twenty tips; the hotkey arguments are turned into bold text here, so a key
		/// rebound later still shows the key that was bound at initialization.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			AddProTip("base/protip_1", Manager<Settings>.Current.RotateKey.ToString().Boldify());
			AddProTip("base/protip_2", Manager<Settings>.Current.ToggleUIKey.ToString().Boldify());
			AddProTip("base/protip_3");
			AddProTip("base/protip_4");
			AddProTip("base/protip_5", Manager<Settings>.Current.MultipleModeKey.ToString().Boldify());
			AddProTip("base/protip_6", Manager<Settings>.Current.ToggleAltModeKey.ToString().Boldify());
			AddProTip("base/protip_7", Manager<Settings>.Current.MultipleModeKey.ToString().Boldify());
			AddProTip("base/protip_8", Manager<Settings>.Current.MultipleModeKey.ToString().Boldify());
			AddProTip("base/protip_9", Manager<Settings>.Current.CameraRotateUpKey.ToString().Boldify() + ", " + Manager<Settings>.Current.CameraRotateLeftKey.ToString().Boldify() + ", " + Manager<Settings>.Current.CameraRotateDownKey.ToString().Boldify() + ", " + Manager<Settings>.Current.CameraRotateRightKey.ToString().Boldify());
			AddProTip("base/protip_10");
			AddProTip("base/protip_11");
			AddProTip("base/protip_12");
			AddProTip("base/protip_13");
			AddProTip("base/protip_14");
			AddProTip("base/protip_15");
			AddProTip("base/protip_16");
			AddProTip("base/protip_17");
			AddProTip("base/protip_18");
			AddProTip("base/protip_19");
			AddProTip("base/protip_20", Manager<Settings>.Current.CameraSetBookmarkKey1.ToString().Boldify(), Manager<Settings>.Current.CameraSetBookmarkKey2.ToString().Boldify(), Manager<Settings>.Current.CameraGoToBookmarkKey1.ToString().Boldify(), Manager<Settings>.Current.CameraGoToBookmarkKey2.ToString().Boldify());
		}

		private void AddProTip(string key, params string[] formatArgs)
		{
			_proTips.Add((key, formatArgs));
		}
	}
}

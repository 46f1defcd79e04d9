/*
 * Builds the difficulty page of the game settings window. Each world multiplier gets an up/down
 * control, and picking an option writes the chosen Difficulty to both WorldSettings and the stored
 * Settings. Built-in custom rules and each pack's custom rules then follow as toggles. Add
 * registers one label-refresh action per control, and Update runs them all so each name shows the
 * signed percentage by which its current multiplier differs from 1. Every control is interactable
 * only when NewGame is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.AssetManagement;
using QuateRel.Modding;

namespace QuateRel.Game.UI
{
	public class GameSettingsWindowDifficultyPage : GameSettingsWindowWorldSettingsPage
	{
		/// <summary>
		/// Kept so that Add and AddCustomRule can create rows without being passed the control.
		/// </summary>
		private SettingsControl _settingsControl;

		/// <summary>
		/// Holds one action per up/down created by Add. Update replays them in the order they were
		/// added.
		/// </summary>
		private readonly List<Action> _updateActions = new List<Action>();

		protected override void InitializeInternal(SettingsControl settingsControl)
		{
			// Must be assigned before the first Add or AddCustomRule call, because both read this
			// field.
			_settingsControl = settingsControl;
			// Each Add call pairs a getter, a setter that updates both the world value and the
			// persistent default, a multiplier function for the label, and the difficulties that
			// can be picked.
			Add(S.DifficultySettingStartupCapitalMultiplier, () => WorldSettings.StartupCapitalDifficulty, delegate(Difficulty value)
			{
				WorldSettings.StartupCapitalDifficulty = value;
				Manager<Settings>.Current.StartupCapitalDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetStartupCapitalMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingLoanMultiplier, () => WorldSettings.LoanDifficulty, delegate(Difficulty value)
			{
				WorldSettings.LoanDifficulty = value;
				Manager<Settings>.Current.LoanDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetLoanMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			// Unlike most rows, this list starts at VeryEasy, so this setting offers four options
			// instead of three.
			Add(S.DifficultySettingLoanInterestMultiplier, () => WorldSettings.LoanInterestDifficulty, delegate(Difficulty value)
			{
				WorldSettings.LoanInterestDifficulty = value;
				Manager<Settings>.Current.LoanInterestDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetLoanInterestMultiplier(difficulty), new Difficulty[4]
			{
				Difficulty.VeryEasy,
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingIncomeMultiplier, () => WorldSettings.IncomeDifficulty, delegate(Difficulty value)
			{
				WorldSettings.IncomeDifficulty = value;
				Manager<Settings>.Current.IncomeDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetIncomeMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingDemandMultiplier, () => WorldSettings.DemandDifficulty, delegate(Difficulty value)
			{
				WorldSettings.DemandDifficulty = value;
				Manager<Settings>.Current.DemandDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetDemandMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingSettlementGrowthMultiplier, () => WorldSettings.SettlementGrowthDifficulty, delegate(Difficulty value)
			{
				WorldSettings.SettlementGrowthDifficulty = value;
				Manager<Settings>.Current.SettlementGrowthDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetSettlementGrowthMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingPassengerSpawnRate, () => WorldSettings.PassengerSpawnRateDifficulty, delegate(Difficulty value)
			{
				WorldSettings.PassengerSpawnRateDifficulty = value;
				Manager<Settings>.Current.PassengerSpawnRateDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetPassengerSpawnRateDifficulty(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingDepositCapacityMultiplier, () => WorldSettings.DepositCapacityDifficulty, delegate(Difficulty value)
			{
				WorldSettings.DepositCapacityDifficulty = value;
				Manager<Settings>.Current.DepositCapacityDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetDepositCapacityMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingRemovePriceMultiplier, () => WorldSettings.RemovePriceDifficulty, delegate(Difficulty value)
			{
				WorldSettings.RemovePriceDifficulty = value;
				Manager<Settings>.Current.RemovePriceDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetRemovePriceMultiplier(difficulty), new Difficulty[3]
			{
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingVehicleWear, () => WorldSettings.VehicleWearDifficulty, delegate(Difficulty value)
			{
				WorldSettings.VehicleWearDifficulty = value;
				Manager<Settings>.Current.VehicleWearDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetVehicleWearMultiplier(difficulty), new Difficulty[4]
			{
				Difficulty.VeryEasy,
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			Add(S.DifficultySettingInflationMultiplier, () => WorldSettings.InflationDifficulty, delegate(Difficulty value)
			{
				WorldSettings.InflationDifficulty = value;
				Manager<Settings>.Current.InflationDifficulty.Value = value;
			}, (Difficulty difficulty) => GameSettingsHelper.GetInflationMultiplier(difficulty), new Difficulty[4]
			{
				Difficulty.VeryEasy,
				Difficulty.Easy,
				Difficulty.Normal,
				Difficulty.Hard
			});
			// Mode toggles follow under their own header. The order of these calls is the order
			// the rows appear in.
			settingsControl.AddHeader(S.DifficultySettingsModes);
			AddCustomRule("base/difficulty_setting_disable_trains_turn_around");
			AddCustomRule("base/difficulty_setting_should_research_light_signals");
			AddCustomRule("base/difficulty_setting_deposits_never_deplete");
			AddCustomRule("base/difficulty_setting_all_research_completed");
			AddCustomRule("base/difficulty_setting_demands_never_close");
			AddCustomRule("base/difficulty_setting_infinite_money");
			// Each returned pack gets a header with its title and one toggle per rule key. This
			// happens only when the custom rule manager reports keys for the pack's Id, so packs
			// without rules add nothing.
			foreach (Pack pack in LazyManager<PackManager>.Current.GetPacks(PacksQuery.None))
			{
				if (LazyManager<CustomRulesModManager>.Current.TryGetCustomRuleKeys(pack.Id, out var value2))
				{
					settingsControl.AddHeader(pack.Title);
					foreach (string item in value2)
					{
						AddCustomRule(item);
					}
				}
			}
		}

		/// <summary>
		/// Shows the getter's current value as the initial text and builds one option per allowed
		/// difficulty. Refresh of the label is deferred to Update, not done here.
		/// </summary>
		private void Add(string name, Func<Difficulty> getter, Action<Difficulty> setter, Func<Difficulty, float> valueGetter, Difficulty[] difficulties)
		{
			SettingsWindowUpDownItem upDown = _settingsControl.AddUpDown(name, null, getter().GetDisplayName(), GetOptions(setter, difficulties));
			upDown.Interactable = NewGame;
			// The closure captures name, getter, valueGetter and upDown. This lets the label track
			// whatever value the getter returns at refresh time.
			_updateActions.Add(delegate
			{
				string text = name;
				// Turns the multiplier into its offset from 1. For example, 1.25 gives 0.25 and
				// shows the name followed by "+" and the percent string of 0.25, while 0.8 gives
				// -0.2 and shows "-" with the percent string of 0.2.
				float num = valueGetter(getter()) - 1f;
				// An exact multiplier of 1 leaves the plain name with no suffix.
				if (num != 0f)
				{
					// The sign is added separately, so only the absolute offset is formatted.
					text = text + " " + (((num > 0f) ? "+" : "-") + StringHelper.ToPercentString(Mathf.Abs(num))).Colorify(ColorHelper.FromHexString("00000044"));
				}
				upDown.NameText.text = text;
			});
		}

		/// <summary>
		/// For a new game, a key found in the stored CustomRules list is switched on in
		/// WorldSettings before the toggle is built, so the toggle's getter starts checked. Keys
		/// not in the list are left as they are, not set to false.
		/// </summary>
		private void AddCustomRule([NotNull] string key)
		{
			if (NewGame && Manager<Settings>.Current.CustomRules.Value.Contains(key))
			{
				WorldSettings.CustomRules.Set(key, value: true);
			}
			SettingsWindowToggleItem settingsWindowToggleItem = _settingsControl.AddToggle(WorldSettings.CustomRules.GetTitle(key), WorldSettings.CustomRules.GetDescription(key), () => WorldSettings.CustomRules.Get(key), delegate(bool value)
			{
				WorldSettings.CustomRules.Set(key, value);
				// The stored list is copied into a HashSet, which drops duplicate keys. Toggle is
				// applied with the new value, and the set is written back as a list.
				HashSet<string> hashSet = Manager<Settings>.Current.CustomRules.Value.ToHashSet();
				hashSet.Toggle(key, value);
				Manager<Settings>.Current.CustomRules.Value = hashSet.ToList();
			});
			// For an existing game the toggle still shows the rule but cannot be changed.
			settingsWindowToggleItem.Interactable = NewGame;
		}

		/// <summary>
		/// Produces one option per difficulty in array order, labelled with its display name. Each
		/// option's action calls the setter with its own captured value.
		/// </summary>
		private SettingsWindowUpDownItem.Option[] GetOptions(Action<Difficulty> setter, Difficulty[] difficulties)
		{
			return difficulties.Select((Difficulty x) => new SettingsWindowUpDownItem.Option(x.GetDisplayName(), delegate
			{
				setter(x);
			})).ToArray();
		}

		/// <summary>
		/// Re-runs every label action registered by Add, so the multiplier suffixes reflect the
		/// current values.
		/// </summary>
		private void Update()
		{
			foreach (Action updateAction in _updateActions)
			{
				updateAction();
			}
		}
	}
}

/*
 * Builds the world-generation page, with one up/down control each for region size, mountains,
 * lakes and plants. Each control offers five difficulty levels. Picking one writes both the world
 * settings and the saved defaults. Add registers a per-frame action that appends the current
 * multiplier's deviation from 1 to the control's name, and Update runs all of these every frame.
 * The controls can be changed only when a new game is being set up.
 */
namespace QuateRel.Game.UI
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UI;
  using UnityEngine;

  public class GameSettingsWindowWorldPage : GameSettingsWindowWorldSettingsPage
  {
    /// <summary>
    /// Every setter writes the value twice: once for the current world, and once into Settings so
    /// the choice becomes the next default.
    /// </summary>
    protected override void InitializeInternal(SettingsControl settingsControl)
    {
      _settingsControl = settingsControl;

      Add(S.GameSettingsRegionSize, () => WorldSettings.RegionSizeDifficulty,
        value =>
        {
          WorldSettings.RegionSizeDifficulty = value;
          Settings.Current.RegionSizeDifficulty.Value = value;
        }, difficulty => GameSettingsHelper.GetRegionSizeMultiplier(difficulty), new[]
        {
          Difficulty.VeryEasy,
          Difficulty.Easy,
          Difficulty.Normal,
          Difficulty.Hard,
          Difficulty.VeryHard
        }, GetSizeDisplayName);

      Add(S.GameSettingsMountains, () => WorldSettings.MountainsDifficulty, value =>
      {
        WorldSettings.MountainsDifficulty = value;
        Settings.Current.MountainsDifficulty.Value = value;
      }, difficulty => GameSettingsHelper.GetMountainsMultiplier(difficulty), new[]
      {
        Difficulty.VeryEasy,
        Difficulty.Easy,
        Difficulty.Normal,
        Difficulty.Hard,
        Difficulty.VeryHard
      }, GetAmountDisplayName);

      Add(S.GameSettingsLakes, () => WorldSettings.LakesDifficulty, value =>
      {
        WorldSettings.LakesDifficulty = value;
        Settings.Current.LakesDifficulty.Value = value;
      }, difficulty => GameSettingsHelper.GetLakesMultiplier(difficulty), new[]
      {
        Difficulty.VeryEasy,
        Difficulty.Easy,
        Difficulty.Normal,
        Difficulty.Hard,
        Difficulty.VeryHard
      }, GetAmountDisplayName);

      Add(S.GameSettingsPlants, () => WorldSettings.PlantsDifficulty, value =>
      {
        WorldSettings.PlantsDifficulty = value;
        Settings.Current.PlantsDifficulty.Value = value;
      }, difficulty => GameSettingsHelper.GetPlantsMultiplier(difficulty), new[]
      {
        Difficulty.VeryEasy,
        Difficulty.Easy,
        Difficulty.Normal,
        Difficulty.Hard,
        Difficulty.VeryHard
      }, GetAmountDisplayName);
    }

    private string GetSizeDisplayName(Difficulty difficulty)
    {
      switch (difficulty)
      {
        case Difficulty.VeryEasy:
          // Region size uses size words, from very small up to very big.
          return S.SizeSettingVerySmall;
        case Difficulty.Easy:
          return S.SizeSettingSmall;
        case Difficulty.Normal:
          return S.SizeSettingNormal;
        case Difficulty.Hard:
          return S.SizeSettingBig;
        case Difficulty.VeryHard:
          return S.SizeSettingVeryBig;
        default:
          // Any value outside the five listed difficulties throws.
          throw new ArgumentOutOfRangeException(nameof(difficulty));
      }
    }

    private string GetAmountDisplayName(Difficulty difficulty)
    {
      switch (difficulty)
      {
        case Difficulty.VeryEasy:
          // For amounts, the lowest level reads as "off" rather than "very low".
          return S.AmountSettingOff;
        case Difficulty.Easy:
          return S.AmountSettingLow;
        case Difficulty.Normal:
          return S.AmountSettingNormal;
        case Difficulty.Hard:
          return S.AmountSettingHigh;
        case Difficulty.VeryHard:
          return S.AmountSettingVeryHigh;
        default:
          throw new ArgumentOutOfRangeException(nameof(difficulty));
      }
    }

    private void Add(string name, Func<Difficulty> getter, Action<Difficulty> setter,
      Func<Difficulty, float> valueGetter, Difficulty[] difficulties, Func<Difficulty, string> getDisplayName)
    {
      // The control opens showing the display name of the current value.
      var upDown = _settingsControl.AddUpDown(name, null,
        getDisplayName(getter()),
        GetOptions(setter, valueGetter, difficulties, getDisplayName));

      // Existing worlds show the values read-only.
      upDown.Interactable = NewGame;

      _updateActions.Add(() =>
      {
        var s = name;
        // The multiplier is shown relative to 1. For example, 0.75 gives a diff of -0.25, which is
        // shown as "-" followed by the percent text of 0.25.
        var diff = valueGetter(getter()) - 1f;

        // A multiplier of exactly 1 leaves the bare name.
        if (diff != 0f)
        {
          s += " " + (((diff > 0f) ? "+" : "-") + Mathf.Abs(diff).ToPercentString()).Colorify(ColorHelper.FromHexString("00000044"));
        }

        upDown.NameText.text = s;
      });
    }

    private void Update()
    {
      foreach (var updateAction in _updateActions)
      {
        updateAction();
      }
    }

    private SettingsWindowUpDownItem.Option[] GetOptions(Action<Difficulty> setter, Func<Difficulty, float> valueGetter, Difficulty[] difficulties, Func<Difficulty, string> getDisplayName)
    {
      // Each option's closure captures its own difficulty, so choosing it applies that level.
      return difficulties.Select(x => new SettingsWindowUpDownItem.Option(getDisplayName(x),
        () => { setter(x); })).ToArray();
    }
   
    /// <summary>
    /// Each entry refreshes one control's name. Add fills the list, and Update runs it.
    /// </summary>
    private readonly List<Action> _updateActions = new List<Action>();
    private SettingsControl _settingsControl;
  }
}

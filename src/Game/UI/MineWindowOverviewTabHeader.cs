/*
 * Drives the overview header of a mine's window. It keeps copies of the mine's enabled flag,
 * state, deposit emptiness, deposit count and the world's never-deplete setting, and compares them
 * with the live values on each frame. It rebuilds the progress text and progress appearance only
 * when one of those copies changes, and the status line only when the deposit count or the setting
 * changes. The progress bar value is pushed on every frame. Initialize must run before the first
 * Update, since every member reads _mine.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI {
  public class MineWindowOverviewTabHeader : DeviceWindowOverviewTabHeaderBase {
    /// <summary>
    /// Copies of the last values shown; Invalidate compares each one with its live value to decide
    /// what to redraw.
    /// </summary>
    private bool _depositsNeverDeplete;
    private Mine _mine;

    private int _mineDepositCount;

    private bool _mineDepositIsEmpty;

    private bool _mineIsEnabled;

    private MineState _mineState;

    public void Initialize(Mine mine) {
      _mine = mine;
      InitializeInternal(mine, DeviceWindowOverviewTabHeaderBase.Appearance.Default);
      SetTitle(mine.Storage.Item.DisplayName);
      // Forcing fills the header completely on the first pass, even when the live values match the
      // default copies.
      Invalidate(true);
    }

    protected override bool GetIsEnabled() => _mine.IsEnabled;

    protected override void OnToggle(bool enabled) => _mine.IsEnabled = enabled;

    protected void Update() => Invalidate();

    /// <summary>
    /// Gives the fraction of the deposit already used. With 25 of 100 left, the result is 1 - 0.25
    /// = 0.75. A mine that needs a deposit but has none reads 1, and a mine that needs no deposit
    /// reads 0.
    /// </summary>
    private float GetDepletedValue() => _mine.SharedData.RequiresDeposit
                                            ? (1f - (_mine.Deposit != null ? _mine.Deposit.Count / (float) _mine.Deposit.Capacity : 0f))
                                            : 0f;

    private ProgressAppearance GetProgressAppearance() => _mine.State != MineState.Mining ? ProgressAppearance.Idle : ProgressAppearance.InProgress;

    private string GetProgressText() {
      // Idle is shown as depleted or paused depending on whether the deposit is empty; any state
      // outside the three listed throws.
      var DisplayString = _mineState switch {
                                MineState.Idle           => _mine.DepositIsEmpty() ? S.MineDepositDepletedState : S.MineMiningPausedState,
                                MineState.Mining         => S.MineMiningInProgressState,
                                MineState.WaitingForStorage => S.MineWaitingForStorageState,
                                _                           => throw new InvalidEnumArgumentException()
                              };
      return DisplayString;
    }

    private (string Status, Color? Color) GetStatus() {
      // The depletion line appears whenever deposits can run out, and under the never-deplete
      // setting only once the deposit is empty; the warning color is used only for an empty
      // deposit.
      var hasDepletedText = !WorldSettings.Current.DepositsNeverDeplete || _mine.DepositIsEmpty();
      var status          = hasDepletedText ? S.MineDepositDepletedBy.Format(GetDepletedValue().ToPercentString()) : null;
      var color           = hasDepletedText && _mine.DepositIsEmpty() ? UIColors.Solid.WarningText : default(Color?);
      return (status, color);
    }

    private void Invalidate(bool force = false) {
      // Each flag is true when Helper.Set reports a change or when force is set, so a forced call
      // redraws every part.
      var changedIsEnabled = Helper.Set(ref _mineIsEnabled, _mine.IsEnabled) || force;
      var changedState = Helper.Set(ref _mineState, _mine.State) || force;
      var changedDepositIsEmpty = Helper.Set(ref _mineDepositIsEmpty, _mine.DepositIsEmpty()) || force;
      var changedDepositCount = Helper.Set(ref _mineDepositCount, _mine.Deposit != null ? (int) _mine.Deposit.Count : 0) || force;
      var changedDepositsNeverDeplete = Helper.Set(ref _depositsNeverDeplete, WorldSettings.Current.DepositsNeverDeplete) || force;

      if (changedIsEnabled || changedState || changedDepositIsEmpty || changedDepositCount || changedDepositsNeverDeplete) {
        // Progress
        {
          var progressText = GetProgressText();
          if (_mine.Deposit != null && !WorldSettings.Current.DepositsNeverDeplete) {
            // The remaining item count is appended in translucent white, and only when deposits
            // can actually run out.
            progressText += string.Format(" ({0})", S.MineDepositItemsLeft).Format(_mine.Deposit.Count.Simplify()).Colorify(ColorHelper.FromHexString("ffffff88"));
          }

          SetProgressText(progressText);
          SetProgressAppearance(GetProgressAppearance());
        }
      }

      // The status is recomputed only when the deposit count or the never-deplete setting changes,
      // not on state or enabled changes.
      if (changedDepositCount || changedDepositsNeverDeplete) {
        // Status
        var (status, color) = GetStatus();
        SetStatus(status, color);
      }

      // Progress moves continuously while mining, so it is set on every call regardless of the
      // change checks.
      SetProgress(_mine.Progress);
    }
  }
}

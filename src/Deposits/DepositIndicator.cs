/*
 * Shows a deposit's map label: a lock or open icon with the deposit name, a badge with the
 * remaining count, and a context menu for cheats that sets the count. Deposit creates it through
 * For when a region is assigned. The content is redrawn only when the count or the region's locked
 * state changes, and the count badge hides while deposits never deplete.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Deposits;

public class DepositIndicator : LabelIndicator
{
    private ContextMenuTarget _cheatMenu;
    private float _count;
    private BadgeElements _countBadge;
    private Deposit _deposit;
    private Text _iconText;
    private bool _locked;

    public override bool IsVisible => VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.DepositIndicators);

    public static DepositIndicator For(Deposit deposit)
    {
        DepositIndicator depositIndicator = Create<DepositIndicator>();
        depositIndicator.Initialize(deposit);
        return depositIndicator;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // The menu follows the Cheats setting on every update.
        _cheatMenu.enabled = Manager<Settings>.Current.Cheats;
        bool flag = !WorldSettings.Current.DepositsNeverDeplete;
        _countBadge.Icon.SetActive(flag);
        _countBadge.Text.SetActive(flag);
    }

    protected override Vector3 GetWorldPosition()
    {
        // The label floats 5 blocks above the center of the deposit's surface block.
        return _deposit.GetSurfacePosition() + new Vector3(0.5f, 5f, 0.5f);
    }

    protected override void InvalidateContent()
    {
        InvalidateContent(false);
    }

    private void Initialize(Deposit deposit)
    {
        _deposit = deposit;
        _iconText = BadgeLabelComponent.AddBadge(I.TriangleUp, deposit.DisplayName).Icon;
        _countBadge = BadgeLabelComponent.AddBadge(I.Cargo, deposit.Count.ToString());
        _cheatMenu = QuateRel.UI.ContextMenu.For(this, delegate(QuateRel.UI.ContextMenu menu)
        {
            menu.AddItem("Set…", delegate
            {
                // Input is limited to integers; text that doesn't parse is ignored, and the Count
                // setter clamps the value to 0..Capacity.
                InputDialog.ShowFor("Enter new value:", _deposit.Count.ToString(), InputField.CharacterValidation.Integer, delegate(string value)
                {
                    float result;
                    if (!float.TryParse(value, out result))
                        return;
                    _deposit.Count = result;
                });
            });
        });
        InvalidateContent(true);
    }

    private void InvalidateContent(bool force)
    {
        // Nothing is shown without a region, and the cached _count and _locked stay unchanged.
        if (_deposit.Region == null)
            return;
        bool flag = _deposit.Region.State != RegionState.Unlocked;
        float count = _deposit.Count;
        // Skips the redraw when the count and lock state match the last drawn values, unless
        // forced on creation.
        if (!force && (double) _count == count && _locked == flag)
            return;
        _iconText.text = flag ? "\uE914" : "\uE934";
        // The count is truncated to an int before it is simplified.
        _countBadge.Text.text = StringHelper.Simplify((int) count);
        BadgeLabelComponent.BackgroundColor = flag ? GameColors.LockedColor : GameColors.DepositColor;
        _count = count;
        _locked = flag;
    }
}

/*
 * Reads the picker tool's tooltip and tint colors from the current theme by key on every access,
 * so a theme change shows up without any cache to reset.
 */
using UnityEngine;
using QuateRel.Theming;
using QuateRel.UI;

namespace QuateRel.Game.UI {
  public static class PickerToolHelper {

    public static PanelColor NegativeTooltipColor => new PanelColor(ThemeManager.Current.Theme.GetColor("PickerToolWrongTooltip"), 0f);

    public static PanelColor NeutralTooltipColor => new PanelColor(ThemeManager.Current.Theme.GetColor("VehicleDestinationPickerToolPickingTooltip"), 0f);

    public static PanelColor PositiveTooltipColor => new PanelColor(ThemeManager.Current.Theme.GetColor("PickerToolReadyToPickTooltip"), 0f);

    public static Color WhiteModeNegativeTintColor => ThemeManager.Current.Theme.GetColor("WhiteModeWrongReadyToPickTint");
  }
}

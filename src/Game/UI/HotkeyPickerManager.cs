/*
 * Holds the one HotkeyPicker that is currently recording and caches every KeyCode value, which
 * pickers poll each frame. A start or stop in the wrong order only logs a warning and still
 * overwrites CurrentPicker.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
  public class HotkeyPickerManager : LazyManager<HotkeyPickerManager>
  {
    private readonly KeyCode[] _keyCodes = (KeyCode[]) System.Enum.GetValues(typeof(KeyCode));

    public HotkeyPicker CurrentPicker { get; private set; }

    public KeyCode[] GetKeyCodes()
    {
      return _keyCodes;
    }

    public void StartPick(HotkeyPicker picker)
    {
      if (CurrentPicker != null) Debug.LogWarning("Invalid start order.");

      CurrentPicker = picker;
    }

    public void StopPick(HotkeyPicker picker)
    {
      if (CurrentPicker != picker) Debug.LogWarning("Invalid stop order.");

      CurrentPicker = null;
    }
  }
}

/*
 * Edits one slot of a hotkey setting from a button. A left press starts a coroutine that records a
 * key combination, and a right press empties the slot. While recording, the picker turns off the
 * InputManager and registers with HotkeyPickerManager so that only one picker records at a time.
 * StartPick and StopPick are called in pairs, and Invalidate redraws the label whenever Picking or
 * the setting changes. Initialize must run before any other member is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class HotkeyPicker : MonoBehaviour, IPointerDownHandler
  {
    /// <summary>
    /// Pressing any of these keys while recording aborts without changing the setting. Because the
    /// check runs before keys are recorded, these mouse buttons can never be part of a combination.
    /// </summary>
    private readonly KeyCode[] _cancelKeyCodes = {
      KeyCode.Mouse0,
      KeyCode.Mouse1,
      KeyCode.Mouse2,
      KeyCode.Escape
    };

    private Button _button;
    /// <summary>
    /// Which slot of the Hotkey value this picker shows and edits.
    /// </summary>
    private int _index;

    private bool _picking;
    private Setting<Hotkey> _setting;

    private Text _text;

    public bool Picking
    {
      get => _picking;
      private set
      {
        if (_picking != value)
        {
          _picking = value;
          Invalidate();
        }
      }
    }

    public void Initialize(Setting<Hotkey> setting, int index)
    {
      _setting = setting;
      _index = index;
      _button = GetComponent<Button>();
      _button.For(S.SettingsClearHotkeyTooltip);
      _text = GetComponentInChildren<Text>();

      // The handler ignores the value it is passed and rereads its own slot in Invalidate.
      _setting.Subscribe(OnSettingChanged, true);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      // Presses are ignored while any picker, this one included, is recording, so a second
      // recording can't start.
      if (LazyManager<HotkeyPickerManager>.Current.CurrentPicker != null) return;

      switch (eventData.button)
      {
        // Left
        case PointerEventData.InputButton.Left:
          StartCoroutine(Pick());
          break;

        // Right
        case PointerEventData.InputButton.Right:
          SetHotkey(null);
          break;
      }
    }

    protected void OnDestroy()
    {
      _setting.Unsubscribe(OnSettingChanged);

      // Releases the input lock and the manager's slot if the object is destroyed during a
      // recording, because the coroutine stops with the object.
      if (Picking) StopPick();
    }

    protected void Update()
    {
      if (Picking)
      {
        // Blinks while recording; Invalidate resets the multiplier to 1 once Picking turns false.
        _button.SetColorMultiplier(Helper.Blink(1f, 3f));
        _text.color = _text.color.WithAlpha(Helper.Blink(0.3f, 0.7f));
      }
    }

    private bool GetCancelKeyDown()
    {
      foreach (var kc in _cancelKeyCodes)
        if (Input.GetKeyDown(kc))
          return true;

      return false;
    }

    private void Invalidate()
    {
      if (!_button || !_text) return;

      var hotkeyValue = _setting.Value[_index];

      _button.SetColorMultiplier(1f);

      if (Picking)
      {
        _text.text = "?";
        _text.color = _text.color.WithAlpha(.7f);
      }
      else if (hotkeyValue.HasValue)
      {
        _text.text = hotkeyValue.Value.ToString();
        _text.color = _text.color.WithAlpha(.7f);
      }
      else
      {
        _text.text = "-";
        _text.color = _text.color.WithAlpha(.3f);
      }
    }

    private void OnSettingChanged(Hotkey hotkey)
    {
      Invalidate();
    }

    private IEnumerator Pick()
    {
      Picking = true;
      StartPick();

      // The coroutine runs to here during the click itself, while Mouse0 still reports GetKeyDown;
      // waiting one frame keeps that click from cancelling the recording at once.
      yield return null;

      var result = new List<KeyCode>();

      bool done;

      do
      {
        if (GetCancelKeyDown())
        {
          StopPick();
          Picking = false;
          yield break;
        }

        // Recording finishes only after at least one key has been recorded and no key is held any
        // longer. For example, pressing Ctrl and then S records [LeftControl, S] and updates the
        // label after each press; the loop ends once both keys are released.
        done = result.Count > 0;

        foreach (var c in LazyManager<HotkeyPickerManager>.Current.GetKeyCodes())
        {
          done = done && !Input.GetKey(c);
          if (Input.GetKeyDown(c))
          {
            result.Add(c);
            _text.text = LazyManager<InputManager>.Current.ToHotkeyValue(result).ToString();
          }
        }

        yield return null;
      } while (!done);

      SetHotkey(LazyManager<InputManager>.Current.ToHotkeyValue(result));

      StopPick();
      Picking = false;
    }

    /// <summary>
    /// Reads the value, changes one slot and assigns it back through Value; passing null empties
    /// the slot.
    /// </summary>
    private void SetHotkey(HotkeyValue? hotkeyValue)
    {
      var hotkey = _setting.Value;
      hotkey[_index] = hotkeyValue;
      _setting.Value = hotkey;
    }

    private void StartPick()
    {
      LazyManager<InputManager>.Current.Enabled = false;
      LazyManager<HotkeyPickerManager>.Current.StartPick(this);
    }

    private void StopPick()
    {
      LazyManager<HotkeyPickerManager>.Current.StopPick(this);
      LazyManager<InputManager>.Current.Enabled = true;
    }
  }
}

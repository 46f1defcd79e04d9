/*
 * Shows one hotkey label in upper case. The text comes from a live setting when one is given,
 * otherwise from a fixed hotkey, otherwise from a plain string. Initialize finds the child Text
 * and draws it once. With a setting it also subscribes, so later changes redraw the label, and
 * OnDestroy removes that subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;

namespace QuateRel.Game.UI
{
  public class HotkeyPanelItemKey : MonoBehaviour
  {
    private Setting<Hotkey> _setting;
    private Hotkey? _hotkey;
    private string _value;
    private Text _valueText;

    public void Initialize(Setting<Hotkey> setting, Hotkey? hotkey, string value)
    {
      this._setting = setting;
      this._hotkey = hotkey;
      this._value = value;
      this._valueText = this.GetComponentInChildren<Text>();
      this.Invalidate();
      if (this._setting == null)
        return;
      this._setting.Subscribe(new Action<Hotkey>(this.OnSettingChanged), false);
    }

    protected void OnDestroy()
    {
      if (this._setting == null)
        return;
      this._setting.Unsubscribe(new Action<Hotkey>(this.OnSettingChanged));
    }

    private void OnSettingChanged(Hotkey hotkey) => this.Invalidate();

    private void Invalidate() => this._valueText.text = this.GetText().ToUpper();

    private string GetText() => this._setting != null ? this._setting.Value.ToString() : (this._hotkey.HasValue ? this._hotkey.ToString() : this._value);
  }
}

/*
 * Builds settings rows by instantiating item prefabs under one content transform and initializing
 * each with labels and callbacks. It also filters those rows by a search query. Many overloads are
 * adapters: they turn a Setting, an enum type or a percent range into the getter/setter pairs or
 * option arrays that the item types take. Rows appear in the order they are added, since Unity
 * appends each instantiated child under ContentHost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using Object = UnityEngine.Object;

namespace QuateRel.Game.UI
{
  public class SettingsControl
  {
    public SettingsControl(Transform contentHost)
    {
      ContentHost = contentHost;
    }

    public Transform ContentHost { get; }
    
    /// <summary>
    /// On comes first and Off second; choosing an option runs its action.
    /// </summary>
    public static SettingsWindowDropdownItem.Option[] CreateBoolOptions(Action onAction, Action offAction)
    {
      return new[]
      {
        new SettingsWindowDropdownItem.Option(S.On, onAction),
        new SettingsWindowDropdownItem.Option(S.Off, offAction)
      };
    }

    public static string GetBoolValue(bool value)
    {
      return value ? S.On : S.Off;
    }

    public SettingsWindowButtonItem AddButton(string name, string description, string value,
      Action<SettingsWindowButtonItem> onClick)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsButtonItem, ContentHost);
      item.Initialize(name, description, value, onClick);
      return item;
    }

    public SettingsWindowButtonItem AddButton(string name, string description, FontIcon value, string tooltip,
      Action<SettingsWindowButtonItem> onClick)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsButtonItem, ContentHost);
      item.Initialize(name, description, value, tooltip, onClick);
      return item;
    }

    public SettingsWindowColorItem AddColorPicker(string name, string description, Color value, Action<Color> callback)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsColorItem, ContentHost);
      item.Initialize(name, description, value, callback);
      return item;
    }

    /// <summary>
    /// The label comes from the getter once, at build time. There is one option for each enum
    /// value, and each option calls setter.
    /// </summary>
    public SettingsWindowDropdownItem AddDropdown<T>(string name, string description, Func<T> getter,
      Action<T> setter) where T : Enum
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsDropdownItem, ContentHost);
      item.Initialize(name, description, getter().GetDisplayName(), GetEnumOptions(setter));
      return item;
    }

    public SettingsWindowDropdownItem AddDropdown<T>(string name, string description, Setting<T> setting)
      where T : Enum
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsDropdownItem, ContentHost);
      // The lambda captures setting, so picking an option writes straight to it; the label shown
      // is read only once.
      item.Initialize(name, description, setting.Value.GetDisplayName(), GetEnumOptions<T>(x => setting.Value = x));
      return item;
    }

    public SettingsWindowDropdownItem AddDropdown(string name, string description, Func<string> valueProvider)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsDropdownItem, ContentHost);
      item.Initialize(name, description, valueProvider);
      return item;
    }

    public SettingsWindowDropdownItem AddDropdown(string name, string description, string value,
      SettingsWindowDropdownItem.Option[] options)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsDropdownItem, ContentHost);
      item.Initialize(name, description, value, options);
      return item;
    }

    public SettingsWindowHeaderItem AddHeader(string text)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsHeaderItem, ContentHost);
      item.Initialize(text);
      return item;
    }

    public SettingsWindowHotkeyItem AddHotkey(string name, string description, Setting<Hotkey> setting)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsHotkeyItem, ContentHost);
      item.Initialize(name, description, setting);
      return item;
    }

    /// <summary>
    /// The current label comes from ToPercentString(value). The options run from fromPercent to
    /// toPercent, so 50, 100 and 25 give 50%, 75% and 100%, which set 0.5, 0.75 and 1.0.
    /// </summary>
    public SettingsWindowDropdownItem AddPercentDropdown(string name, string description, float value, int fromPercent,
      int toPercent, int percentStep, Action<float> setter)
    {
      return AddDropdown(name, description, StringHelper.ToPercentString(value),
        CreateDropdownPercentOptions(fromPercent, toPercent, percentStep, setter));
    }

    public SettingsWindowSliderItem AddPercentSlider(string name, string description, Func<float> getter,
      Action<float> setter, int fromPercent, int toPercent, int percentStep)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsSliderItem, ContentHost);
      // The slider's ends are fractions. Typed text is parsed as an integer percent, so "75"
      // becomes 0.75, and int.Parse throws on text such as "7.5".
      item.Initialize(name, description, getter, setter, fromPercent / 100f, toPercent / 100f,
        value => StringHelper.ToPercentString(value), 
        s => int.Parse(s) / 100f);
      // Range takes a start and a count, so with from 50, to 100, step 10 it yields 60..99, and
      // the multiples of 10 give snap points 0.6 to 0.9 between the slider's ends.
      item.SnapPoints = Enumerable.Range(fromPercent + percentStep, toPercent - fromPercent - percentStep)
        .Where(x => x % percentStep == 0)
        .Select(x => x / 100f)
        .ToArray();
      
      return item;
    }

    public SettingsWindowUpDownItem AddPercentUpDown(string name, string description, float value,
      Action<float> setter, int fromPercent, int toPercent, int percentStep)
    {
      // Same percent options as the dropdown version, shown in an up/down row.
      return AddUpDown(name, description, StringHelper.ToPercentString(value),
        CreateUpDownPercentOptions(fromPercent, toPercent, percentStep, setter));
    }

    public Transform AddSeparator()
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsSeparator, ContentHost);

      return item.transform;
    }

    public SettingsWindowSliderItem AddSlider(string name, string description, Func<float> getter, Action<float> setter,
      float minValue, float maxValue, Func<float, string> toStringConverter, Func<string, float> fromStringConverter = null)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsSliderItem, ContentHost);
      item.Initialize(name, description, getter, setter, minValue, maxValue, toStringConverter, fromStringConverter);
      return item;
    }

    public SettingsWindowStepperItem AddStepper([NotNull] string displayName, [NotNull] Func<object> value, [NotNull] Action prev, [NotNull] Action next)
    {
      // The arguments are checked before anything is instantiated, so a null argument leaves no
      // partly built row in the list.
      if (displayName == null) throw new ArgumentNullException(nameof(displayName));
      if (value == null) throw new ArgumentNullException(nameof(value));
      if (prev == null) throw new ArgumentNullException(nameof(prev));
      if (next == null) throw new ArgumentNullException(nameof(next));
      
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsStepperItem, ContentHost);

      item.Initialize(displayName, value, prev, next);

      return item;
    }

    public SettingsWindowToggleItem AddToggle(string name, string description, Func<bool> getter, Action<bool> setter)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsToggleItem, ContentHost);
      item.Initialize(name, description, getter, setter);
      return item;
    }

    public SettingsWindowDropdownItem AddToggle(string name, string description, string value,
      SettingsWindowDropdownItem.Option[] options)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsDropdownItem, ContentHost);
      // A dropdown prefab that InitializeToggle sets up as an on/off choice.
      item.InitializeToggle(name, description, value, options);
      return item;
    }

    public SettingsWindowToggleItem AddToggle(string name, string description, Setting<bool> targetSetting)
    {
      // The lambdas read and write the setting on each call instead of copying its value once.
      return AddToggle(name, description, () => targetSetting.Value, value => targetSetting.Value = value);
    }

    [Obsolete]
    public SettingsWindowDropdownItem AddToggle(string name, string description, bool value, Action onAction,
      Action offAction)
    {
      // The label comes from GetBoolValue, and the options from CreateBoolOptions, in On/Off
      // order.
      return AddToggle(name, description, GetBoolValue(value), CreateBoolOptions(onAction, offAction));
    }

    public SettingsWindowUpDownItem AddUpDown(string name, string description, string value,
      SettingsWindowUpDownItem.Option[] options)
    {
      var item = Object.Instantiate(R.Game.UI.Settings.SettingsUpDownItem, ContentHost);
      item.Initialize(name, description, value, options);
      return item;
    }

    public int Filter(string query)
    {
      var visibleCount = 0;

      // The query is trimmed, lowercased and split on spaces, dropping empty parts; a null or
      // blank query gives null or no parts and shows every row.
      var queryParts = query?.Trim().ToLower().Split(' ', StringSplitOptions.RemoveEmptyEntries);

      foreach (Transform t in ContentHost)
      {
        bool isVisible;

        if (queryParts == null || queryParts.Length == 0)
          isVisible = true;
        else if (t.TryGetComponent(out ISettingsWindowFilterableItem item))
          isVisible = Matches(queryParts, item.GetFilterString());
        else
          isVisible = false;

        // The result counts the children for which SetActive returns true.
        if (t.SetActive(isVisible)) visibleCount++;
      }

      return visibleCount;
    }

    private static SettingsWindowDropdownItem.Option[] CreateBoolOptions(Setting<bool> targetSetting)
    {
      return CreateBoolOptions(() => targetSetting.Value = true, () => targetSetting.Value = false);
    }

    private static SettingsWindowDropdownItem.Option[] CreateDropdownPercentOptions(int fromPercent, int toPercent,
      int percentStep, Action<float> setter)
    {
      var results = new List<SettingsWindowDropdownItem.Option>();

      // The upper end is included only when the step reaches it exactly: 0 to 100 by 30 gives 0%,
      // 30%, 60% and 90%.
      for (var i = fromPercent; i <= toPercent; i += percentStep)
      {
        // A new local is made on each pass, so each option's lambda keeps its own value.
        var value = i / 100f;
        results.Add(new SettingsWindowDropdownItem.Option($"{i}%", () => setter(value)));
      }

      return results.ToArray();
    }

    private static SettingsWindowUpDownItem.Option[] CreateUpDownPercentOptions(int fromPercent, int toPercent,
      int percentStep, Action<float> setter)
    {
      var results = new List<SettingsWindowUpDownItem.Option>();

      for (var i = fromPercent; i <= toPercent; i += percentStep)
      {
        var value = i / 100f;
        results.Add(new SettingsWindowUpDownItem.Option($"{i}%", () => setter(value)));
      }

      return results.ToArray();
    }

    private SettingsWindowDropdownItem.Option[] GetEnumOptions<T>(Action<T> setter) where T : Enum
    {
      // The options follow the order GetEnumValues returns, which sorts by underlying value.
      return typeof(T).GetEnumValues().Cast<T>()
        .Select(x => new SettingsWindowDropdownItem.Option
        {
          Name = x.GetDisplayName(), Setter = () => setter(x)
        })
        .ToArray();
    }

    private bool Matches(string[] query, string filterString)
    {
      var wordParts = filterString.ToLower().Split(' ', StringSplitOptions.RemoveEmptyEntries);
      // Every query word must occur inside at least one word of the filter string once both are
      // sanitized. Word order doesn't matter, so "vol mus" matches "Music Volume".
      return query.All(q => wordParts.Any(w => StringHelper.Sanitize(w).Contains(StringHelper.Sanitize(q))));
    }
  }
}

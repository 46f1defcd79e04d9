/*
 * One row of the in-game menu: sets the icon glyph and label, and adds a click listener that runs
 * the given action. Each Initialize call adds one more listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class InGameMenuPopupItem : MonoBehaviour
  {
    public Text Icon;
    public Text NameText;
    public Button Button;

    public void Initialize(FontIcon icon, string name, Action action)
    {
      this.Icon.SetFontIcon(icon);
      this.NameText.text = name;
      this.Button.onClick.AddListener(new UnityEngine.Events.UnityAction(action.Invoke));
    }
  }
}

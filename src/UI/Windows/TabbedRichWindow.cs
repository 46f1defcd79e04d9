/*
 * Adds a row of tabs to the header of a RichWindow, with one background color per tab that is
 * applied to the tab area when the selection changes. InitializeFrame must run before AddTab,
 * because it creates Tabs. Each AddTab call appends exactly one background, so list index and tab
 * index match. The restore group passed in through RestoreSelectedTabGroup is reference counted
 * and released when the window closes.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using QuateRel.UI.Controls;
namespace QuateRel.UI.Windows
{
  public class TabbedRichWindow : RichWindow
  {
    public int SelectedTab
    {
      get => Tabs.SelectedIndex;
      set => Tabs.SelectedIndex = value;
    }

    /// <summary>
    /// Works like a reference count: the old group is decremented and the new one incremented
    /// before it is swapped in. Setting the same group again therefore leaves its count unchanged.
    /// </summary>
    protected RestoreSelectedTabGroup RestoreSelectedTabGroup
    {
      get => Tabs.RestoreSelectedTabGroup;
      set
      {
        Tabs.RestoreSelectedTabGroup?.DecreaseCounter();
        value?.IncreaseCounter();
        Tabs.RestoreSelectedTabGroup = value;
      }
    }

    protected WindowTabs Tabs { get; private set; }

    protected virtual bool UseCompactTabs { get; }

    public void AddTab(string name, [NotNull] Transform content, PanelColor background, TabContentHideMode hideMode = TabContentHideMode.Deactivate)
    {
      Tabs.AddTab(name, content, hideMode);
      AddTabBackground(background);
    }

    public void AddTab([NotNull] FontIcon icon, string name, [NotNull] Transform content, PanelColor background, TabContentHideMode hideMode = TabContentHideMode.Deactivate)
    {
      Tabs.AddTab(icon, name, content, hideMode);
      AddTabBackground(background);
    }

    protected internal override void InitializeFrame()
    {
      base.InitializeFrame();
      TitleHeight = 32f;
      Tabs = new WindowTabs(ContentContainer, UseCompactTabs);
      AddControl(Tabs, HeaderContainer);
      var tabs = Tabs;
      // Looks up the background by tab index. A tab added without going through these AddTab
      // overloads would leave _backgrounds shorter than the tab list.
      tabs.SelectedIndexChanged += index => Tabs.TabBackground = _backgrounds[index].Color;
      HeaderPadding.top = 10;
      HeaderPadding.right = HeaderPadding.bottom = HeaderPadding.left = 0;
      // Only the toolbar's horizontal padding is set, to 15 on each side. Its vertical padding
      // becomes 0.
      ToolbarContainer.GetComponent<HorizontalOrVerticalLayoutGroup>().padding = new RectOffset(15, 15, 0, 0);
    }

    protected internal override void OnClose()
    {
      base.OnClose();
      // Assigning null decrements the current group's counter, so a closed window no longer holds
      // it.
      RestoreSelectedTabGroup = null;
    }

    protected override float GetHeaderHeight()
    {
      return 84f;
    }

    private void AddTabBackground(PanelColor background)
    {
      _backgrounds.Add(background);
    }

    private readonly List<PanelColor> _backgrounds = new List<PanelColor>();
  }
}

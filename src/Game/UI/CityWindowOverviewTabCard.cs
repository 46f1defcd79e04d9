/*
 * Provides the base for the city overview cards. Each card has a header showing an icon, a name
 * and a grade badge with a tooltip, a container of value items arranged in rows, and a list of
 * action buttons. Subclasses supply the grade, value, tooltip text and content. They call AddRow,
 * AddItem and AddAction from InitializeContent. Every frame, Update redraws the grade badge only
 * when the grade or value changed, refreshes items about once a second, and refreshes actions on
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
  public abstract class CityWindowOverviewTabCard : MonoBehaviour
  {
    private readonly List<CityWindowOverviewTabCardAction> _actions = new List<CityWindowOverviewTabCardAction>();
    private readonly List<CityWindowOverviewTabCardItem> _items = new List<CityWindowOverviewTabCardItem>();
    private Transform _actionsContainer;
    /// <summary>
    /// The last grade and value shown are stored here. Both start null, so neither holds a value
    /// yet.
    /// </summary>
    private Grade? _grade;
    private Graphic _gradeGraphic;
    private Text _gradeText;
    private TooltipTarget _gradeTooltipTarget;
    private Transform _itemsContainer;
    private float? _value;

    public abstract FontIcon Icon { get; }

    public abstract DisplayString Name { get; }

    protected City City { get; private set; }

    public void Initialize(City city)
    {
      this.City = city;
      this.transform.Find<Text>("Header/Name/Icon").SetFontIcon(this.Icon);
      this.transform.Find<Text>("Header/Name/Text").text = this.Name.ToUpper();
      this._gradeGraphic = this.transform.Find<Graphic>("Header/Grade");
      // The tooltip starts empty and gets its title and text the first time a grade change is
      // seen.
      this._gradeTooltipTarget = Tooltip.For(this._gradeGraphic, string.Empty);
      this._gradeText = this.transform.Find<Text>("Header/Grade/Text");
      this._itemsContainer = this.transform.Find("Items");
      this._actionsContainer = this.transform.Find("Actions");
      // Content is built before the forced refresh, so the new items are filled in at once.
      this.InitializeContent();
      this.Invalidate(true);
    }

    protected CityWindowOverviewTabCardAction AddAction()
    {
      // The element that was last until now, either the items panel or the previous action, has
      // its corners turned off. Only the newest action keeps its own corner setting.
      if (this._actions.Count == 0)
        this._itemsContainer.GetComponent<Panel>().EnabledCorners = PanelCorners.None;
      else
        this._actions[this._actions.Count - 1].GetComponent<Panel>().EnabledCorners = PanelCorners.None;
      CityWindowOverviewTabCardAction overviewTabCardAction = Object.Instantiate<CityWindowOverviewTabCardAction>(R.Game.UI.CityWindow.OverviewTab.CityWindowOverviewTabCardAction, this._actionsContainer);
      this._actions.Add(overviewTabCardAction);
      return overviewTabCardAction;
    }

    protected CityWindowOverviewTabCardItem AddItem(Transform row)
    {
      CityWindowOverviewTabCardItem overviewTabCardItem = Object.Instantiate<CityWindowOverviewTabCardItem>(R.Game.UI.CityWindow.OverviewTab.CityWindowOverviewTabCardItem, row);
      this._items.Add(overviewTabCardItem);
      return overviewTabCardItem;
    }

    protected Transform AddRow()
    {
      return Object.Instantiate<HorizontalLayoutGroup>(R.Game.UI.CityWindow.OverviewTab.CityWindowOverviewTabCardRow, this._itemsContainer).transform;
    }

    protected abstract Grade GetGrade();

    protected virtual string GetTooltipTitle()
    {
      // The title is the uppercase grade followed by the value as a percentage, grey through a
      // rich-text colour tag.
      return GradeBadgeHelper.GetDisplayString(this.GetGrade()).ToUpper() + " <color=#999>" + StringHelper.ToPercentString(this.GetValue()) + "</color>";
    }

    protected abstract string GetTooltipText();

    protected abstract float GetValue();

    protected abstract void InitializeContent();

    protected virtual bool IsGradeChanged()
    {
      // Using | instead of || makes both Set calls run, so the stored grade and value are both
      // updated on every check.
      return Helper.Set<Grade?>(ref this._grade, new Grade?(this.GetGrade())) | Helper.Set<float?>(ref this._value, new float?(this.GetValue()));
    }

    protected virtual void Update()
    {
      this.Invalidate();
    }

    private void Invalidate(bool force = false)
    {
      // The badge colour, text and tooltip are rewritten only when a change is reported.
      if (this.IsGradeChanged())
      {
        Grade grade = this.GetGrade();
        this._gradeGraphic.color = GradeBadgeHelper.GetColor(grade);
        this._gradeText.text = GradeBadgeHelper.GetDisplayString(grade).ToUpper();
        this._gradeTooltipTarget.Text = this.GetTooltipText();
        this._gradeTooltipTarget.Title = this.GetTooltipTitle();
      }
      // Using | keeps the timer call running even when the refresh is forced.
      if (TimeHelper.OncePerTime(1.0) | force)
      {
        foreach (CityWindowOverviewTabCardItem overviewTabCardItem in this._items)
          overviewTabCardItem.Invalidate();
      }
      // Actions are not throttled, so button states follow money and availability on every frame.
      foreach (CityWindowOverviewTabCardAction overviewTabCardAction in this._actions)
        overviewTabCardAction.Invalidate();
    }
  }
}

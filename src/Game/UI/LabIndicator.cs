/*
 * World label for a lab: a badge showing the lab's name on the company colour, placed at the lab's
 * hint position. Clicking it opens the lab's building window.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.Researches;

namespace QuateRel.Game.UI
{
  public class LabIndicator : LabelIndicator
  {
    private Lab _lab;
    private Text _nameText;

    public override bool IsVisible => this.GetIsVisible();

    public static LabIndicator For(Lab lab)
    {
      LabIndicator component = LabelIndicator.Create<LabIndicator>();
      component.Initialize(lab);
      return component;
    }

    protected override Vector3 GetWorldPosition() => this._lab.HintPosition;

    protected override void InvalidateContent()
    {
      this.BadgeLabelComponent.BackgroundColor = Company.Current.Color;
      this._nameText.text = this._lab.Name;
    }

    protected override void OnClick() => LazyManager<BuildingUIManager>.Current.ShowWindow(this._lab, true);

    protected internal override void OnRemove()
    {
      base.OnRemove();
      Company.Current.ColorChanged -= new System.Action(this.MarkContentDirty);
    }

    private bool GetIsVisible()
    {
      bool state;
      // A forced state from ForceIndicatorVisibilityManager wins. Otherwise the lab-indicator
      // visibility setting decides.
      return LazyManager<ForceIndicatorVisibilityManager>.Current.IsForced(this, out state) ? state : LazyManager<VisibilitySettings>.Current.LabIndicators.IsVisible();
    }

    private void Initialize(Lab lab)
    {
      this._lab = lab;
      this._nameText = this.BadgeLabelComponent.AddBadge(I.IndicatorLab).Text;
      this.InvalidateContent();
      // A colour change only marks the content dirty, so the badge colour is refreshed later
      // through InvalidateContent. OnRemove detaches this same handler.
      Company.Current.ColorChanged += new System.Action(this.MarkContentDirty);
    }
  }
}

/*
 * Holds the answer an action button's state provider gives: whether the action may run, and the
 * text shown beside it.
 */
namespace QuateRel.Game.UI
{
  public struct CityWindowOverviewTabCardActionState
  {
    public CityWindowOverviewTabCardActionState(bool isActionAllowed, string secondaryText)
    {
      this.IsActionAllowed = isActionAllowed;
      this.SecondaryText = secondaryText;
    }

    public bool IsActionAllowed { get; set; }

    public string SecondaryText { get; set; }
  }
}

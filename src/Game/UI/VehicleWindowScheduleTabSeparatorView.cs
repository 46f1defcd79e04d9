/*
 * Sits between schedule entries with an Add Stop button and a route line. In edit mode the button
 * opens the add-stop UI for insertIndex and scrolls the tab to the added task next frame; outside
 * edit mode it is hidden. The route line is shown only between siblings and is recomputed each
 * frame from its position.
 */
using System;

namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabSeparatorView : UnityEngine.MonoBehaviour
  {
    private UnityEngine.UI.Graphic _routeLine;
    private VehicleWindowScheduleTab _scheduleTab;

    public void Initialize(VehicleWindowScheduleTab scheduleTab, int? insertIndex)
    {
      this._scheduleTab = scheduleTab;
      this._routeLine = this.transform.Find<UnityEngine.UI.Graphic>("RouteLine");
      UnityEngine.UI.Button button = this.transform.Find<UnityEngine.UI.Button>("AddStop");

      this.transform.Find<UnityEngine.UI.Text>("AddStop/Text").text = S.VehicleWindowScheduleAddStop.ToUpper();
      if (scheduleTab.EditMode)
      {
        button.SetActive(true);
        button.onClick.AddListener((() => new VehicleWindowScheduleTabAddStopUI().Show(this.GetComponentInParent<VehicleWindow>(), insertIndex, new Action<QuateRel.Tracks.Tasks.RootTask>(scheduleTab.ScrollToTaskNextFrame))));
      }
      else
      {
        button.SetActive(false);
      }
      // Sets the first visibility from insertIndex: null or 0 hides the line, until Update
      // recomputes it.
      this.InvalidateRouteLine(insertIndex.HasValue && insertIndex.GetValueOrDefault() > 0);
    }

    private void InvalidateRouteLine(bool visible)
    {
      this._routeLine.SetActive(visible);
      if (!visible)
        return;
      this._routeLine.color = this._scheduleTab.GetSubtleRouteColor();
    }

    private void Update()
    {
      int siblingIndex = this.transform.GetSiblingIndex();
      // Visible only when this is neither the first nor the last child; with 5 children, indexes 1
      // to 3 show the line.
      bool visible = siblingIndex > 0 && siblingIndex < this.transform.parent.childCount - 1;

      this.InvalidateRouteLine(visible);
    }
  }
}

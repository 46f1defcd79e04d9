/*
 * Region info window that opens either as a welcome screen or as a details view, locked or
 * unlocked according to the region's state. ShowWelcome always creates a new window, while
 * ShowUnique reuses one already open for that region. Closing a welcome window starts the first
 * tutorial when the settings ask for it.
 */
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
  public class RegionDetailsWindow : Window {
    private RegionDetailsWindowContent _content;

    public RegionDetailsWindowMode Mode { get; set; }

    public Region Region { get; private set; }

    public static RegionDetailsWindow ShowWelcome(Region region) {
      var window = CreateFor(region, true);
      window.Show();
      return window;
    }

    public static void ShowUnique(Region region) {
      var window = UIManager.Current.FindWindow<RegionDetailsWindow>(x => x.Region == region);
      if (window == null) {
        window = CreateFor(region, false);
      }

      window.ShowOrHighlight();
    }

    private static RegionDetailsWindowMode GetMode(Region region, bool welcome) {
      if (welcome) return RegionDetailsWindowMode.Welcome;
      // Any state other than Unlocked counts as locked.
      return region.State != RegionState.Unlocked ? RegionDetailsWindowMode.DetailsLocked : RegionDetailsWindowMode.DetailsUnlocked;
    }

    private static RegionDetailsWindow CreateFor(Region region, bool welcome) {
      var mode   = GetMode(region, welcome);
      var window = UIManager.Current.CreateWindow<RegionDetailsWindow>(FitWindowStrategy.Tile);
      window.Initialize(region, mode);
      return window;
    }

    private void Initialize(Region region, RegionDetailsWindowMode mode) {
      Region = region;
      Mode   = mode;

      _content.Initialize(this, region, mode);
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      // The content is created here, before Initialize gives it the region and mode.
      _content = Instantiate(R.Game.UI.RegionDetailsWindow.RegionDetailsWindowContent, Root);
    }

    protected internal override void OnClose() {
      base.OnClose();

      if (Mode == RegionDetailsWindowMode.Welcome &&
       Manager<Settings>.Current.StartWithTutorial) {
        // GetAll must return at least one tutorial; the first one is made active before the
        // tutorial window opens.
        LazyManager<TutorialManager>.Current.Tutorial = LazyManager<TutorialManager>.Current.GetAll()[0];
        TutorialWindow.ShowUnique();
      }
    }

    public enum RegionDetailsWindowMode {
      Welcome,
      DetailsLocked,
      DetailsUnlocked
    }
  }
}

/*
 * Shows a grid window of installed and subscribed Steam and local packs, rebuilt whenever it is
 * shown or the pack manager reports a change. Invalidate restarts the FillWithItems coroutine.
 * That coroutine clears the grid, shows a loading indicator and placeholder, creates one tile per
 * pack and ends with a workshop tile. F5 reloads the pack manager unless it is already loading.
 * The grid and window width are refit when the screen size changes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Modding;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using Window = QuateRel.UI.Windows.Window;

namespace QuateRel.AssetManagement.UI {
  public class PackBrowser : RichWindow {
    private ScrollRect _content;
    private GridLayoutGroup _gridLayoutGroup;
    private Coroutine _invalidateCoroutine;
    private WindowWindowTitleLoadingIndicator _loadingIndicator;
    private WindowContentPlaceholder _loadingPlaceholder;
    private Transform _placeholder;

    /// <summary>
    /// The loading indicator doubles as a running flag, so a second call while loading does
    /// nothing; StopLoadingAnimation clears it again.
    /// </summary>
    public void StartLoadingAnimation() {
      if (_loadingIndicator != null) {
        return;
      }
      // Existing tiles are removed before the loading placeholder is added.
      _content.content.Clear(false);
      _loadingIndicator = Instantiate(R.UI.WindowTitleLoadingIndicator, TitleElement.transform);
      _loadingPlaceholder = WindowContentPlaceholder.Loading(S.PleaseWait);
      AddControl(_loadingPlaceholder, ContentContainer);
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      Draggable = false;
      Title = StringHelper.Transform(S.Mods, LetterCasing.Title);
      _content = Instantiate(R.AssetManagement.PackBrowserContent, ContentContainer);
      _placeholder = _content.transform.Find("Placeholder");
      _placeholder.Find<Text>("Group/Group/Header").text = S.SteamWorkshop.ToUpper();
      _placeholder.Find<Text>("Group/Group/Text").text = S.SteamWorkshopDescription;
      // The empty-state placeholder opens the workshop page when clicked.
      _placeholder.GetComponent<Button>().onClick.AddListener(OpenWorkshop);
      Resize();
      UIManager.Current.ScreenSizeChanged.AddListener(Resize);
    }

    protected internal override void OnClose() {
      // Pairs with the subscription in OnShow, so a closed window is no longer refilled on pack
      // changes.
      LazyManager<PackManager>.Current.Changed -= OnPackManagerChanged;
      base.OnClose();
    }

    protected override void OnShow() {
      Invalidate();
      LazyManager<PackManager>.Current.Changed += OnPackManagerChanged;
      base.OnShow();
    }

    protected override void OnUpdate() {
      base.OnUpdate();
      // The Loading guard means F5 presses during a load start no second load.
      if (Input.GetKeyDown(KeyCode.F5) && !LazyManager<PackManager>.Current.Loading) {
        StartCoroutine(Reload());
      }
    }

    protected override void Prepare() {
      base.Prepare();
      Overlay.ShowFor(this, false);
    }

    private IEnumerator FillWithItems() {
      LazyManager<MainMenuModLoader>.Current.DisableNotLoadedMods();
      // Disabled and not-installed packs are included, but only Steam and local packs are shown.
      var packs = LazyManager<PackManager>.Current.GetPacks(PacksQuery.IncludeDisabled | PacksQuery.IncludeNotInstalled).Where(x => x is SteamPack || x is LocalPack).ToList();
      _content.content.Clear(false);
      // With no packs, the placeholder is the only content and no loading animation is started.
      if (packs.Count == 0) {
        _placeholder.SetActive(true);
      } else {
        StartLoadingAnimation();
        _placeholder.SetActive(false);
        // Creates one tile per pack through SpreadByTime. The coroutine waits on it before adding
        // the trailing workshop tile.
        yield return AsyncExtensions.SpreadByTime<Pack>(packs, null, x => {
          var item = Instantiate(R.AssetManagement.PackBrowserItem, _content.content);
          item.Initialize(this, x);
        }, null, 30);
        // A workshop tile is appended after the pack tiles. It has the same header, text and click
        // action as the empty-state placeholder.
        var placeholder = Instantiate(R.AssetManagement.PackBrowserPlaceholderItem, _content.content).transform;
        placeholder.Find<Text>("Group/Group/Header").text = S.SteamWorkshop.ToUpper();
        placeholder.Find<Text>("Group/Group/Text").text = S.SteamWorkshopDescription;
        placeholder.GetComponent<Button>().onClick.AddListener(OpenWorkshop);
      }
      StopLoadingAnimation();
      // Clearing the handle marks the fill as finished, so the next Invalidate has nothing to
      // stop.
      _invalidateCoroutine = null;
    }

    private void Invalidate() {
      // Stopping the running fill first keeps at most one fill coroutine building tiles at a time.
      if (_invalidateCoroutine != null) {
        StopCoroutine(_invalidateCoroutine);
      }
      _invalidateCoroutine = StartCoroutine(FillWithItems());
    }

    private void OnPackManagerChanged() {
      Invalidate();
    }

    private void OpenWorkshop() {
      Helper.OpenUrl("https://steamcommunity.com/app/732050/workshop/", OpenUrlMode.Auto);
    }

    private IEnumerator Reload() {
      StartLoadingAnimation();
      // The loading animation stays up until the pack manager's Load coroutine finishes.
      yield return LazyManager<PackManager>.Current.Load();
      StopLoadingAnimation();
    }

    private void Resize() {
      // Height follows the available screen height (requested with 200). The grid is fitted to the
      // screen width less 100 pixels, the window takes the width the fit returns, and then it is
      // recentered.
      int availableHeight = UIManager.Current.GetAvailableScreenHeight(200);
      _content.GetComponent<LayoutElement>().preferredHeight = availableHeight;
      _gridLayoutGroup = _content.content.GetComponent<GridLayoutGroup>();
      GridLayoutHelper.FitToWidth(_gridLayoutGroup, Screen.width - 100, out float width);
      Width = width;
      RectTransform.anchoredPosition = Vector2.zero;
    }

    private void StopLoadingAnimation() {
      // Both calls are null-safe, and both fields are then cleared so that StartLoadingAnimation
      // can run again.
      _loadingIndicator?.DestroyGameObject(false);
      _loadingPlaceholder?.Destroy(false);
      _loadingIndicator = null;
      _loadingPlaceholder = null;
    }
  }
}

/*
 * Builds the loading-screen content on top of the fade-out base frame and turns asset load
 * failures into a detailed dialog. InitializeFrame instantiates a content prefab, looks up its
 * child elements by path, and hands the text element and progress bar to the base class, whose
 * Report methods then drive them. When shown, a coroutine waits for the asset library and
 * subscribes to its import events, so a localized pro tip appears once strings are imported. When
 * the scene finishes loading, the content elements fade first and then the base fade and close
 * run. AssetLoadException gets a pinned modal dialog whose buttons depend on the pack that failed;
 * other exceptions go to the base handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;
using QuateRel.Game;
using QuateRel.Localization;
using QuateRel.Localization.AssetLoading;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.SceneControl
{
public abstract class BasicSceneLoadingIndicator : FadeOutSceneLoadingIndicator
{
  /// <summary>
  /// Shared by every instance and applied to the instantiated background in InitializeFrame.
  /// </summary>
  public static readonly Color BackgroundColor = (Color) ColorHelper.FromHexString("18182d");
  private Graphic _background;
  private Image _logo;
  private ProgressBar _progressBar;
  private Text _proTip;
  private Text _subtitle;
  private Text _text;

  public Exception LastException { get; private set; }

  /// <summary>
  /// Read once in InitializeFrame, which then sizes the logo image to the sprite's native size, so
  /// an override only needs to return a different sprite.
  /// </summary>
  protected virtual Sprite Logo => R.Textures.LogoText;

  protected override ProgressBar ProgressBar => this._progressBar;

  /// <summary>
  /// Set once the StringsAssetHandler import completes and never reset here, so subclasses can tell
  /// whether localized strings are usable yet.
  /// </summary>
  protected bool StringsReady { get; private set; }

  protected override Text TextElement => this._text;

  public override void OnSceneLoaded()
  {
    this._progressBar.Progress = 1f;
    // Stops the background from catching UI raycasts while the screen fades, so input reaches what
    // lies beneath.
    this._background.raycastTarget = false;
    // Fades the content with alpha 1 - x² over 0.3 seconds (x = 0.5 gives 0.75). Only when that
    // finishes does base.OnSceneLoaded start its own one-second canvas fade and close the frame.
    CoroutineRunner.Repeat(0.3f, (Action<float>) (x =>
    {
      float alpha = (float) (1.0 - (double) x * (double) x);
      this._logo.canvasRenderer.SetAlpha(alpha);
      this._text.canvasRenderer.SetAlpha(alpha);
      this._proTip.canvasRenderer.SetAlpha(alpha);
      this._subtitle.canvasRenderer.SetAlpha(alpha);
      this._progressBar.canvasRenderer.SetAlpha(alpha);
    }), (Action) (() => base.OnSceneLoaded()));
  }

  protected internal override void InitializeFrame()
  {
    // The base call must run first because it adds the CanvasGroup that the later fade depends on.
    base.InitializeFrame();
    Transform transform = UnityEngine.Object.Instantiate<Image>(R.SceneControl.BasicLoadingIndicatorContent, this.gameObject.transform).transform;
    this._background = transform.GetComponent<Graphic>();
    this._background.color = BasicSceneLoadingIndicator.BackgroundColor;
    // Moves the content to the first sibling slot so it draws behind any other children of the
    // frame.
    transform.SetAsFirstSibling();
    // These lookup paths are relative to the instantiated content and must match its hierarchy
    // exactly.
    this._logo = transform.Find("Logo").GetComponent<Image>();
    this._logo.sprite = this.Logo;
    this._logo.SetNativeSize();
    this._subtitle = transform.Find<Text>("Logo/Subtitle");
    this._text = transform.Find<Text>("Text");
    // Stays empty until ReportOperationStarted supplies a description.
    this._text.text = null;
    this._proTip = transform.Find<Text>("ProTip/Text");
    this._progressBar = transform.Find<ProgressBar>("ProgressBar");
  }

  protected override void OnException(Exception exception)
  {
    // Recorded before dispatch so callers can inspect the failure whichever dialog is shown.
    // ReportException still rethrows afterwards.
    this.LastException = exception;
    if (exception is AssetLoadException assetLoadException)
    {
      this.ShowAssetLoadErrorDialog(assetLoadException);
    }
    else
    {
      base.OnException(exception);
    }
  }

  protected override void OnShow()
  {
    base.OnShow();
    // Runs as a coroutine because the asset library may not exist yet when the frame is shown.
    this.StartCoroutine(this.SubscribeToLocalizationReady());
  }

  private void OnAssetHandlerImportCompleted(AssetHandler handler)
  {
    // Exact type comparison, so a subclass of StringsAssetHandler would not mark the strings as
    // ready.
    if (!(handler.GetType() == typeof (StringsAssetHandler)))
      return;
    this.StringsReady = true;
    // Produces a bold localized label, a space, then a random tip from the ProTipManager.
    this._proTip.text = StringHelper.Boldify(S.ProTip.ToString()) + " " + LazyManager<ProTipManager>.Current.GetRandomProTip();
  }

  /// <summary>
  /// Hook for subclasses to add buttons. It is called only for non-base packs and before the
  /// workshop button, so its buttons come first.
  /// </summary>
  protected virtual void PopulateAssetLoadErrorDialogButtons(
    List<RichView.Button> buttons,
    AssetLoadException exception,
    Locale locale)
  {
  }

  private void ShowAssetLoadErrorDialog(AssetLoadException exception)
  {
    AssetInfo assetInfo = exception.AssetInfo;
    ModalRichViewWindow frame = Frame<ModalRichViewWindow>.Create(Anchoring.Center);
    frame.Pinned = true;
    // True when the failing asset belongs to the base game. This flag chooses between the
    // corruption message and the pack-specific buttons.
    bool flag = assetInfo.Pack is BasePack;
    // May be null. tryGetString then returns the English fallback text and getPackTitle returns
    // "Base game".
    Locale locale = LocaleManager.FindCurrentLocale();
    string str1 = getPackTitle(assetInfo.Pack);
    string format1 = tryGetString("base/asset_load_error_title", "{0} failed to load!");
    string format2 = tryGetString("base/asset_load_error_message", "An error occured while processing {0}:");
    frame.Title = StringHelper.Format(format1, StringHelper.Boldify(str1));
    RichView contents = frame.Contents;
    string str2 = StringHelper.Boldify(assetInfo.Uri);
    // Appends the position when the loader supplied one, for example " (Line: 3, Position: 14)".
    if (exception.LineInfo != null)
      str2 += string.Format(" (Line: {0}, Position: {1})", exception.LineInfo.LineNumber, exception.LineInfo.LinePosition);
    contents.Add(StringHelper.Format(format2, str2));
    RichView.TipGroup tipGroup = new RichView.TipGroup(Array.Empty<RichView.Tip>());
    // Walks the whole inner-exception chain, outermost first, and adds one warning tip per level.
    // The group is added only if the chain was non-empty.
    for (Exception innerException = exception.InnerException; innerException != null; innerException = innerException.InnerException)
      tipGroup.Add(new RichView.Tip(RichView.TipType.Warning, innerException.Message));
    if (tipGroup.Tips.Count > 0)
      contents.Add(tipGroup);
    List<RichView.Button> buttons = new List<RichView.Button>();
    if (flag)
    {
      string message = tryGetString("base/asset_load_error_base_corrupted", "The game contents got corrupted for some reason. You need to verify integrity of game files.");
      string str3 = tryGetString("base/asset_load_error_verify_integrity", "Verify integrity of game files");
      contents.Add(message);
      // Quits the game first, then opens an external help page in the browser.
      buttons.Add(new RichView.Button(str3, FontIcon.Fa6Solid("\uF7D9"), (Color) ColorHelper.FromHexString("096afbb2"), (Action) (() =>
      {
        Helper.Quit();
        Helper.OpenUrl("https://help.steampowered.com/faqs/view/0C48-FCBD-DA71-93EB", OpenUrlMode.External);
      })));
    }
    else
    {
      this.PopulateAssetLoadErrorDialogButtons(buttons, exception, locale);
      Pack pack = assetInfo.Pack;
      // Only Steam Workshop packs get a button that opens their item page, using the published
      // file id.
      if (pack is SteamPack steamPack)
      {
        string format = tryGetString("base/pack_browser_item_open_workshop_page", "Open Workshop page");
        buttons.Add(new RichView.Button(format, FontIcon.Fa6Solid("\uF35D"), (Color) ColorHelper.FromHexString("096afbb2"), (Action) (() => SteamWorkshopHelper.OpenItemUrl((ulong) steamPack.PublishedFileId))));
      }
    }
    // Non-base packs always offer a reveal button, and in the editor base packs do too, but only
    // where the platform supports revealing files.
    if (!flag || Application.isEditor)
    {
      if (FileUtils.IsRevealSupported)
      {
        string str4 = tryGetString("base/reveal_in_explorer", "Reveal in Explorer");
        buttons.Add(new RichView.Button(str4, FontIcon.Fa6Solid("\uF002"), new Action(reveal)));
      }
    }
    if (buttons.Count > 0)
      contents.Add(new RichView.ButtonGroup((IEnumerable<RichView.Button>) buttons));
    // The final button always calls Helper.GoBack, but its label and icon read as "Go to main
    // menu" or "Exit" depending on CanGoBack.
    bool canGoBack = Helper.CanGoBack();
    string str5 = canGoBack ? tryGetString("base/asset_load_error_go_to_main_menu", "Go to main menu") : tryGetString("base/exit", "Exit");
    FontIcon fontIcon = canGoBack ? FontIcon.Fa6Solid("\uF060") : FontIcon.FaSolid("\uF057");
    contents.Add(new RichView.Button(str5, fontIcon, (Action) (() => Helper.GoBack())));
    frame.Show();

    void reveal() => FileUtils.Reveal(assetInfo.FilePath);

    // A non-base pack shows its Title unless that is blank, in which case it shows its Name. The
    // base pack uses its localized title.
    string getPackTitle(Pack pack)
    {
      if (!(pack is BasePack basePack))
        return string.IsNullOrWhiteSpace(pack.Title) ? pack.Name : pack.Title;
      return locale == null ? "Base game" : basePack.GetTitle(locale);
    }

    string tryGetString(string key, string fallbackValue)
    {
      // A null locale or a missing key both fall through to the supplied fallback text.
      DisplayString displayString = locale?.GetString(key);
      return displayString == null ? fallbackValue : (string) displayString;
    }
  }

  private IEnumerator SubscribeToLocalizationReady()
  {
    // Polls once per frame until the manager exists, then subscribes a single time.
    while (Manager<AssetLibrary>.Current == null)
      yield return null;
    Manager<AssetLibrary>.Current.AssetHandlerImportCompleted += new Action<AssetHandler>(this.OnAssetHandlerImportCompleted);
  }
}
}

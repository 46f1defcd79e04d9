/*
 * Fills one row of the asset editor pack picker from a pack and forwards clicks to the picker
 * window. Initialize stores the pack and the window, then sets the thumbnail, title and font. A
 * click calls OpenAssetEditor with the stored pack.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.AssetManagement.UI {
  public class AssetEditorPackPickerWindowItem : MonoBehaviour {
    private AssetEditorPackPickerWindow _browser;
    private Pack _pack;

    public void Initialize(AssetEditorPackPickerWindow browser, Pack pack) {
      _pack = pack;
      _browser = browser;
      // _pack must be set first, because the thumbnail, title and font helpers read it.
      InitializeThumb();
      Text nameText = transform.Find<Text>("NameWrapper/Name");
      nameText.text = GetTitle();
      nameText.font = GetFont();
      transform.GetComponent<ButtonEx>().onClick.AddListener(OnClicked);
    }

    private Font GetFont() {
      // Base packs use a semibold font; local and Steam packs use the regular one.
      if (_pack is BasePack) {
        return R.Fonts.OpenSans.OpenSansSemiBold;
      }
      return R.Fonts.OpenSans.OpenSansRegular;
    }

    private string GetTitle() {
      string title = _pack.Title;
      // Local packs get the localized local-mod label in parentheses after the title, colored as
      // subtle text.
      if (_pack is LocalPack) {
        string suffix = S.LocalMod.ToString();
        suffix = StringHelper.Colorify("(" + suffix + ")", UIColors.Solid.SubtleText);
        title = title + " " + suffix;
      }
      return title;
    }

    private void InitializeThumb() {
      byte[] previewData = _pack.GetPreviewData();
      // Without preview data the row keeps its no-thumbnail placeholder. With data, the
      // placeholder is hidden and the panel shows the texture at full color with no blur.
      if (previewData != null) {
        transform.Find<RectTransform>("Thumb/NoThumb").SetActive(false);
        Panel thumb = transform.Find<Panel>("Thumb");
        thumb.color = Color.white;
        thumb.BlurAmount = 0f;
        thumb.Texture = Helper.LoadTexture(previewData);
      }
    }

    private void OnClicked() {
      _browser.OpenAssetEditor(_pack);
    }
  }
}

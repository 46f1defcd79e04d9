/*
 * Checks a pack's preview image before publishing. The image must exist, be square, be at least
 * 512 pixels per side and be at most 1048576 bytes. Check builds the result panel, shows the
 * preview and then runs the base check. Validate writes each measured value into the panel and
 * marks failing values in the negative text color.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.AssetManagement.UI {
  public class PreviewCheck : PublishPackTextCheck {
    private const int MaxPreviewSize = 1048576;
    private const int MinPreviewDimension = 512;
    private Transform _content;
    private Text _dimensionsText;
    public override string Name => S.PreviewCheckName;
    private Text _sizeText;

    public override bool Check(PublishPackCheckContext context) {
      // Validate and its helpers write into the panel and these two texts, so they are assigned
      // before base.Check.
      _content = Instantiate(R.AssetManagement.PublishPackCheckPreviewCheckContent, transform).transform;
      _dimensionsText = _content.Find<Text>("Checks/Dimensions");
      _sizeText = _content.Find<Text>("Checks/Size");
      if (context.PreviewData != null) {
        _content.Find<Panel>("Preview").Texture = Helper.LoadTexture(context.PreviewData);
      }
      return base.Check(context);
    }

    protected override string GetMessage(PublishPackCheckContext context, bool valid) {
      // Only a missing preview gets a message. Other failures show in the dimension and size
      // texts, and a valid preview has no message.
      if (!valid && context.PreviewData == null) {
        return S.PreviewCheckErrorMissing;
      }
      return null;
    }

    protected override bool Validate(PublishPackCheckContext context) {
      if (context.PreviewData == null) {
        _content.SetActive(false);
        return false;
      }
      // The non-short-circuit & runs both checks, so both texts are filled even when the first
      // check fails.
      return ValidateDimensions(context.PreviewData) & ValidateSize(context.PreviewData.Length);
    }

    private bool ValidateDimensions(byte[] previewData) {
      Helper.TryGetPngDimensions(previewData, out int width, out int height);
      // Example: 1024x1024 passes; 1024x768 fails because it is not square; 256x256 fails because
      // it is under 512.
      bool valid = width == height && width >= MinPreviewDimension;
      string text = $"{width}x{height}";
      if (!valid) {
        string requirement = S.PreviewCheckErrorConstraints.Format($"{MinPreviewDimension}x{MinPreviewDimension}");
        text += $" - {requirement}";
      }
      _dimensionsText.text = text;
      if (!valid) {
        _dimensionsText.color = UIColors.Solid.NegativeText;
      }
      return valid;
    }

    private bool ValidateSize(int size) {
      // The limit is inclusive: exactly 1048576 bytes passes, and one byte more fails.
      bool valid = size <= MaxPreviewSize;
      string text = StringHelper.ToFileSizeString(size);
      if (!valid) {
        string requirement = S.PreviewCheckErrorSize.Format(StringHelper.ToFileSizeString(MaxPreviewSize));
        text += $" - {requirement}";
      }
      _sizeText.text = text;
      if (!valid) {
        _sizeText.color = UIColors.Solid.NegativeText;
      }
      return valid;
    }
  }
}

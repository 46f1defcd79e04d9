/*
 * Passes a pack whose description is non-empty after trimming. The message shows at most 150
 * characters, and the tooltip shows the full text only when it is longer than that.
 */
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI {
  public class DescriptionCheck : PublishPackTextCheck {
    private const int MaxLength = 150;
    public override string Name => S.DescriptionCheckName;

    protected override string GetMessage(PublishPackCheckContext context, bool valid) {
      return valid ? GetDescription(context).Truncate(MaxLength, false) : S.DescriptionCheckError;
    }

    protected override string GetTooltip(PublishPackCheckContext context, bool valid) {
      if (valid) {
        string description = GetDescription(context);
        return description.Length > MaxLength ? description : base.GetTooltip(context, valid);
      }
      return base.GetTooltip(context, valid);
    }

    protected override bool Validate(PublishPackCheckContext context) {
      // A null description gives null here, and null > 0 is false, so a missing description fails.
      return GetDescription(context)?.Length > 0;
    }

    private static string GetDescription(PublishPackCheckContext context) {
      return context.Pack.Description?.TrimMultiline();
    }
  }
}

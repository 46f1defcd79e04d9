/*
 * Passes a pack whose title is neither null nor empty and shows that title as the message;
 * otherwise an error is shown.
 */
using UnityEngine.UI;

namespace QuateRel.AssetManagement.UI {
  public class TitleCheck : PublishPackTextCheck {
    public override string Name => S.TitleCheckName;

    protected override string GetMessage(PublishPackCheckContext context, bool valid) {
      return valid ? GetTitle(context) : S.TitleCheckError;
    }

    protected override bool Validate(PublishPackCheckContext context) {
      // Only null and empty titles fail, so a title made only of spaces passes.
      return !string.IsNullOrEmpty(GetTitle(context));
    }

    private static string GetTitle(PublishPackCheckContext context) {
      return context.Pack.Title;
    }
  }
}

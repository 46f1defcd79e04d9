/*
 * Checks that a pack has at least one tag and that every tag appears in a fixed list of allowed
 * tags. Check runs the base check, then adds a text that lists the pack's tags with disallowed
 * ones colored as errors, or an error message when there are no tags. The hint lists every allowed
 * tag.
 */
using System.Linq;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI {
  public class TagsCheck : PublishPackCheck {
    private static readonly string[] _validTags = {
      "Industries",
      "Researches",
      "Biomes",
      "Gameplay",
      "Utils",
      "Visuals",
      "Other",
      "Steam locomotives",
      "Diesel locomotives",
      "Electric locomotives",
      "Multiple unit",
      "Passenger wagons",
      "Freight wagons",
      "Gasoline trucks",
      "Diesel trucks",
      "Gasoline buses",
      "Diesel buses",
      "Other vehicles",
      "Factories",
      "Houses",
      "Rails",
      "Roads",
      "Stations",
      "Decorations",
      "Other buildings",
      "Bulk (open)",
      "Bulk (covered)",
      "General (open)",
      "General (covered)",
      "General (long)",
      "Liquid",
      "Liquid (dangerous)",
      "Passenger",
      "Mail",
      "Perishable",
      "Expensive"
    };

    public override string Hint => GetHint();
    public override string Name => S.TagsCheckName;

    public override bool Check(PublishPackCheckContext context) {
      bool result = base.Check(context);
      var text = Instantiate(R.AssetManagement.PublishPackCheckTextCheckContent, transform);
      if (!HasTags(context)) {
        text.text = S.TagsCheckError;
      } else {
        // Example: tags Rails and rails show as "Rails, rails" with the second one colored,
        // because matching is exact and case-sensitive.
        text.text = string.Join(", ", context.Pack.Tags.Select(x => IsTagValid(x) ? x : StringHelper.Colorify(x, UIColors.Solid.NegativeText)));
      }
      return result;
    }

    protected override bool Validate(PublishPackCheckContext context) {
      bool hasTags = HasTags(context);
      // All is true for an empty array, so only the separate tag-count test fails a pack with no
      // tags.
      bool validTags = context.Pack.Tags.All(x => IsTagValid(x));
      return hasTags && validTags;
    }

    private static bool HasTags(PublishPackCheckContext context) {
      return context.Pack.Tags.Length > 0;
    }

    private static bool IsTagValid(string tag) {
      return _validTags.Contains(tag);
    }

    private string GetHint() {
      // The hint is the localized intro followed by each allowed tag on its own line.
      return S.TagsCheckHint + "\n" + string.Join("\n", _validTags);
    }
  }
}

/*
 * Shape that theme assets deserialize into: colors stored as Color32 and keyed by name, plus a
 * parent theme URI that may be null.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Theming
{
  [UsedImplicitly]
  public class ThemeAssetSurrogate
  {
    public SortedDictionary<string, Color32> Colors { get; [UsedImplicitly] set; }

    public string ParentThemeUri { get; [UsedImplicitly] set; }
  }
}

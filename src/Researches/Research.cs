/*
 * Describes one research node in a tree of parent and child researches, with a per-day price,
 * per-day item needs and a day count. PreInitialize links parents from the loaded asset data,
 * skipping hidden ones. Initiailize then finds children by scanning all researches for this one as
 * a parent, so every research must be pre-initialized before any is initialized. Values the asset
 * data leaves out are computed from the tier with optional multipliers. Category is derived lazily
 * from completion state and cached until MarkCategoryDirty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Researches.AssetLoading;

namespace QuateRel.Researches {
  public class Research {
    private readonly List<Research> _childResearches = new List<Research>();
    private readonly List<RequiredItem> _itemsPerDay = new List<RequiredItem>();
    private readonly List<Research> _lockedRequiredResearches = new List<Research>();
    private readonly List<Research> _parentResearches = new List<Research>();

    private ResearchCategory _category;
    private bool _categoryInitialized;
    private bool _hidden;
    private bool _initialized;
    private bool _preInitialized;
    private double _pricePerDay;

    public struct RequiredItem {
      public RequiredItem(Item item, int count) {
        Item = item;
        Count = count;
      }

      public int Count { get; private set; }

      public Item Item { get; private set; }
    }

    public int AssetId { get; set; }

    /// <summary>
    /// The cached value stays as computed until MarkCategoryDirty clears the flag, even if
    /// completion of this research or its relatives changes.
    /// </summary>
    public ResearchCategory Category {
      get {
        if (!_categoryInitialized) {
          _categoryInitialized = true;
          _category = GetCategory();
        }
        return _category;
      }
    }

    public bool CompletedByDefault { get; set; }

    public int Days { get; private set; }

    public DisplayString Description { get; set; }

    public DisplayString DisplayName { get; set; }

    public ResearchGoal Goal { get; set; }

    public bool Hidden {
      get {
        // Hidden researches are shown anyway while the debug setting for hidden items is on.
        return _hidden && !DebugSettings.ShowHiddenItems;
      }
      set {
        _hidden = value;
      }
    }

    /// <summary>
    /// Inflation is applied on every read, so the price can change between days while the base
    /// value stays fixed.
    /// </summary>
    public double PricePerDay => LazyManager<InflationManager>.Current.InflateExpenses(_pricePerDay);

    public int Tier { get; private set; }

    public ImmutableList<Research> GetChildResearches() {
      return _childResearches.ToImmutableList();
    }

    public ImmutableList<RequiredItem> GetItemsPerDay() {
      return _itemsPerDay.ToImmutableList();
    }

    public ImmutableList<Research> GetLockedParentResearches() {
      // Rebuilds a shared buffer on each call from the current completion state, so the result
      // holds the parents not yet completed.
      _lockedRequiredResearches.Clear();
      foreach (Research parentResearch in _parentResearches) {
        if (!LazyManager<ResearchManager>.Current.IsCompleted(parentResearch)) {
          _lockedRequiredResearches.Add(parentResearch);
        }
      }
      return _lockedRequiredResearches.ToImmutableList();
    }

    public ImmutableList<Research> GetParentResearches() {
      return _parentResearches.ToImmutableList();
    }

    public void Initiailize() {
      if (_initialized) {
        return;
      }
      // The flag is set before recursing into parents, so a cycle of parents cannot recurse
      // forever; parents are initialized before this research.
      _initialized = true;
      foreach (Research parentResearch in _parentResearches) {
        parentResearch.Initiailize();
      }
      // Children are found by scanning every research asset for this one among its parents, which
      // depends on their PreInitialize having already run.
      _childResearches.AddRange(Manager<AssetLibrary>.Current.GetAll<Research>().Where(_ => _.GetParentResearches().Contains(this)).Where(_ => !_.Hidden)
        .ToList());
      ResearchAssetSurrogate researchAssetSurrogate = LazyManager<ResearchManager>.Current.GetSurrogate(AssetId);
      Tier = researchAssetSurrogate.Tier;
      // Explicit values from the asset data win; a null falls back to the tier-based formulas
      // below.
      Days = researchAssetSurrogate.Days ?? CalculateDays(researchAssetSurrogate);
      _pricePerDay = researchAssetSurrogate.PricePerDay ?? CalculatePrice(researchAssetSurrogate);
      if (researchAssetSurrogate.ItemsPerDay != null) {
        _itemsPerDay.AddRange(researchAssetSurrogate.ItemsPerDay.Select(delegate(ResearchAssetSurrogate.RequiredItem x) {
          Item item = Manager<AssetLibrary>.Current.Get<Item>(x.Uri);
          return new RequiredItem(item, x.Count ?? CalculateCount(x));
        }).ToList());
      }
    }

    public void MarkCategoryDirty() {
      _categoryInitialized = false;
    }

    public void PreInitialize() {
      if (_preInitialized) {
        return;
      }
      _preInitialized = true;
      ResearchAssetSurrogate researchAssetSurrogate = LazyManager<ResearchManager>.Current.GetSurrogate(AssetId);
      if (researchAssetSurrogate.RequiredResearchUris != null) {
        _parentResearches.AddRange(researchAssetSurrogate.RequiredResearchUris.Select((string x) => Manager<AssetLibrary>.Current.Get<Research>(x)).Where(_ => !_.Hidden).ToList());
      }
    }

    private int CalculateCount(ResearchAssetSurrogate.RequiredItem requiredItem) {
      // Scales a tier-based base value by the item's multiplier, 1 when absent, and rounds up to a
      // whole count.
      return Mathf.CeilToInt((float) Helper.LevelToValue(3.5, 1.149999976158142, Tier) * (requiredItem.CountMultiplier ?? 1f));
    }

    private int CalculateDays(ResearchAssetSurrogate surrogate) {
      return Helper.CeilToInt(Helper.LevelToValue(30.0, 1.350000023841858, Tier) * (surrogate.DaysMultiplier ?? 1f), 5);
    }

    private double CalculatePrice(ResearchAssetSurrogate surrogate) {
      return Helper.CeilTo(Helper.LevelToValue(1300.0, 1.399999976158142, Tier) * (surrogate.PricePerDayMultiplier ?? 1.0), 50.0);
    }

    private float CalculateTier() {
      float num = 0f;
      foreach (Research parentResearch in _parentResearches) {
        num = Mathf.Max(num, parentResearch.Tier + 1);
      }
      return num;
    }

    private ResearchCategory GetCategory() {
      // A completed research is Blue only if every child is Blue and Green otherwise, so no
      // children yields Blue; an incomplete one is Red while any parent is uncompleted, else
      // White. Child categories are computed recursively and cached.
      if (LazyManager<ResearchManager>.Current.IsCompleted(this)) {
        bool flag = true;
        ImmutableList<Research> childResearches = GetChildResearches();
        for (int i = 0; i < childResearches.Count; i++) {
          if (childResearches[i].Category != ResearchCategory.Blue) {
            flag = false;
          }
        }
        if (!flag) {
          return ResearchCategory.Green;
        }
        return ResearchCategory.Blue;
      }
      if (GetLockedParentResearches().Count > 0) {
        return ResearchCategory.Red;
      }
      return ResearchCategory.White;
    }
  }
}

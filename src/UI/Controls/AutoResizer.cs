/*
 * Acts as a high-priority layout element that sizes its target from a separate source
 * RectTransform, and optionally from extra min-height sources. It is set up through chained calls:
 * SetSource and SyncMinHeightWith must run before Awake, because Awake subscribes to each source's
 * dimension-change detector. Size changes, screen-size changes and property setters only raise a
 * dirty flag. Update then turns that flag into a single layout rebuild per frame. When the layout
 * system asks for vertical input, the component rebuilds its sources immediately and derives its
 * preferred and min heights from them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI.Controls
{
  [HideFromR]
  public class AutoResizer : UIBehaviour, ILayoutElement
  {
    public bool FitToContentHeight
    {
      get => _fitToContentHeight;
      set
      {
        // Marks the layout dirty only when Helper.Set reports that the value changed. The other
        // serialized-property setters follow the same pattern.
        if (!Helper.Set(ref _fitToContentHeight, value))
          return;
        SetDirty();
      }
    }

    public bool FitToContentWidth
    {
      get => _fitToContentWidth;
      set
      {
        if (!Helper.Set(ref _fitToContentWidth, value))
          return;
        SetDirty();
      }
    }

    /// <summary>
    /// Returning -1 means this element gives no flexible or min-width value, so other elements
    /// decide those.
    /// </summary>
    float ILayoutElement.flexibleHeight => -1f;

    float ILayoutElement.flexibleWidth => -1f;

    public int GuardZone
    {
      get => _guardZone;
      set
      {
        if (!Helper.Set(ref _guardZone, value))
          return;
        SetDirty();
      }
    }

    /// <summary>
    /// Priority 10 makes these preferred and min sizes win over elements with a lower priority on
    /// the same object.
    /// </summary>
    int ILayoutElement.layoutPriority => 10;

    public int MaxHeight
    {
      get => _maxHeight;
      set
      {
        if (!Helper.Set(ref _maxHeight, value))
          return;
        SetDirty();
      }
    }

    float ILayoutElement.minHeight => _calculatedMinHeight;

    public int MinHeight
    {
      get => _minHeight;
      set
      {
        if (!Helper.Set(ref _minHeight, value))
          return;
        SetDirty();
      }
    }

    float ILayoutElement.minWidth => -1f;

    float ILayoutElement.preferredHeight => _calculatedPreferredHeight;

    float ILayoutElement.preferredWidth => _calculatedPreferredWidth;

    /// <summary>
    /// Each RectTransform here can raise the preferred height, and each one is watched for size
    /// changes when Awake runs. Any source added after Awake gets no watcher.
    /// </summary>
    private readonly List<RectTransform> _minHeightSources = new List<RectTransform>();

    private bool _dirty;

    private float _calculatedMinHeight = -1f;

    private float _calculatedPreferredHeight = -1f;

    private float _calculatedPreferredWidth = -1f;

    [SerializeField]
    private bool _fitToContentHeight = true;

    [SerializeField]
    private bool _fitToContentWidth;

    [SerializeField]
    private int _guardZone = 250;

    [SerializeField]
    private int _maxHeight = 600;

    [SerializeField]
    private int _minHeight = 50;

    private RectTransform _source;

    private Vector2 _sourceIndent;

    /// <summary>
    /// Set while CalculateLayoutInputVertical forces its sources to rebuild. Without it, the size
    /// changes that this rebuild causes would call SetDirty and schedule another rebuild every
    /// frame.
    /// </summary>
    private bool _suppressDirty;

    private RectTransform _target;

    /// <summary>
    /// Falls back to this object's own RectTransform when SetTarget was never called.
    /// </summary>
    private RectTransform Target
    {
      get
      {
        if (_target == null)
          _target = GetComponent<RectTransform>();
        return _target;
      }
    }

    void ILayoutElement.CalculateLayoutInputHorizontal()
    {
      // Uses the target's own preferred width, and only when FitToContentWidth is set. Otherwise
      // it reports -1.
      _calculatedPreferredWidth = FitToContentWidth ? LayoutUtility.GetPreferredWidth(_target) : -1f;
    }

    void ILayoutElement.CalculateLayoutInputVertical()
    {
      _suppressDirty = true;
      LayoutRebuilder.ForceRebuildLayoutImmediate(_source);
      for (var index = 0; index < _minHeightSources.Count; ++index)
        LayoutRebuilder.ForceRebuildLayoutImmediate(_minHeightSources[index]);
      _suppressDirty = false;
      // Example: MaxHeight 600 with an indent y of 20 gives a cap of 580. A source preferring 300
      // and a min-height source preferring 400 raise the height to max(300, 400 - 20) = 380. The
      // min height is then min(380, 50) = 50.
      var num1 = _maxHeight - _sourceIndent.y;
      // When not fitting to content, the height starts at the cap instead of the source's
      // preferred height.
      var num2 = FitToContentHeight ? LayoutUtility.GetPreferredHeight(_source) : num1;
      for (var index = 0; index < _minHeightSources.Count; ++index)
        num2 = Mathf.Max(num2, LayoutUtility.GetPreferredHeight(_minHeightSources[index]) - _sourceIndent.y);
      // When a UIManager exists, the candidate height, the cap and the guard zone go through
      // FitHeightToScreen. Otherwise the candidate is used as it is.
      _calculatedPreferredHeight = UIManager.Current == null ? num2 : UIManager.Current.FitHeightToScreen(num2, num1, _guardZone);
      // A source with no children reports no min height (-1), so an empty list doesn't keep
      // MinHeight.
      _calculatedMinHeight = _source.childCount == 0 ? -1f : Mathf.Min(num2, _minHeight);
    }

    /// <summary>
    /// Copies only GuardZone, MaxHeight and MinHeight. The fit-to-content flags stay as they are.
    /// </summary>
    public AutoResizer SetParamsAs(ScrollRectAutoResizer autoResizerSource)
    {
      GuardZone = autoResizerSource.GuardZone;
      MaxHeight = autoResizerSource.MaxHeight;
      MinHeight = autoResizerSource.MinHeight;
      return this;
    }

    public AutoResizer SetSource(RectTransform source)
    {
      _source = source;
      return this;
    }

    public AutoResizer SetTarget(Component target)
    {
      _target = target.GetComponent<RectTransform>();
      return this;
    }

    public AutoResizer SyncMinHeightWith(RectTransform minHeightSource)
    {
      _minHeightSources.Add(minHeightSource);
      return this;
    }

    public AutoResizer WithSourceIndent(Vector2 indent)
    {
      _sourceIndent = indent;
      return this;
    }

    protected override void Awake()
    {
      _source.gameObject.GetOrAddComponent<RectTransformDimensionsChangeDetector>().Changed += SetDirty;
      for (var index = 0; index < _minHeightSources.Count; ++index)
        _minHeightSources[index].gameObject.GetOrAddComponent<RectTransformDimensionsChangeDetector>().Changed += SetDirty;
    }

    /// <summary>
    /// Marking the target for rebuild lets the parent layout drop this element's sizes while it is
    /// disabled.
    /// </summary>
    protected override void OnDisable()
    {
      LayoutRebuilder.MarkLayoutForRebuild(Target);
      if (UIManager.Current != null)
        UIManager.Current.ScreenSizeChanged.RemoveListener(SetDirty);
      base.OnDisable();
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      SetDirty();
      if (UIManager.Current == null)
        return;
      UIManager.Current.ScreenSizeChanged.AddListener(SetDirty);
    }

    /// <summary>
    /// Ignored while inactive, or while forced rebuilds are running inside the vertical
    /// calculation.
    /// </summary>
    private void SetDirty()
    {
      if (!IsActive() || _suppressDirty)
        return;
      _dirty = true;
    }

    /// <summary>
    /// Several SetDirty calls within one frame lead to a single MarkLayoutForRebuild.
    /// </summary>
    private void Update()
    {
      if (!_dirty)
        return;
      LayoutRebuilder.MarkLayoutForRebuild(Target);
      _dirty = false;
    }
  }
}

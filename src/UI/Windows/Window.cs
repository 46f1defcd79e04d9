/*
 * Base class for draggable, focusable windows that size themselves under Unity's layout system
 * from a per-axis Constraint. The constraint is either a fixed value or fit-to-content, optionally
 * capped and limited by available screen height. InitializeFrame builds a Root child with a layout
 * group and a non-interactive sliced shadow. The shadow's alpha fades between two levels as the
 * window loses and gains focus. Showing a window always focuses it, and hiding the focused window
 * hands focus back to its Owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Windows
{
  [RequireComponent(typeof (CanvasGroup))]
  public abstract class Window : MovingFrame, IDragHandler, ILayoutSelfController, ILayoutController
  {
    public struct Constraint
    {
      internal bool ConstrainToAvailableSpace { get; private set; }

      internal float? FitContentLimit { get; private set; }

      internal float FixedValue { get; private set; }

      internal ConstraintType Type { get; private set; }

      /// <summary>
      /// Fit-to-content constraints from this factory are limited by available screen space unless
      /// configured otherwise. Only the height axis applies that limit.
      /// </summary>
      public static Constraint FitContent(float? limit = null)
      {
        return new Constraint
        {
          Type = ConstraintType.FitContent,
          FitContentLimit = limit,
          ConstrainToAvailableSpace = true
        };
      }

      public static Constraint Fixed(float value)
      {
        return new Constraint
        {
          Type = ConstraintType.Fixed,
          FixedValue = value,
          ConstrainToAvailableSpace = true
        };
      }

      /// <summary>
      /// Lets a plain float be assigned as a Fixed constraint, which is then also limited by
      /// available screen space.
      /// </summary>
      public static implicit operator Constraint(float value)
      {
        return Constraint.Fixed(value);
      }

      /// <summary>
      /// Changes this struct value and returns it, so the call can be chained on a factory result,
      /// as the field initializers below do.
      /// </summary>
      public Constraint ConfigureConstrainToAvailableSpace(bool constrainToAvailableSpace)
      {
        ConstrainToAvailableSpace = constrainToAvailableSpace;
        return this;
      }

      public override string ToString()
      {
        if (Type == ConstraintType.FitContent)
        {
          if (!FitContentLimit.HasValue)
            return "FitContent";
          // For example, FitContent(600) prints as "FitContent (Limit: 600)".
          return string.Format("FitContent (Limit: {0})", FitContentLimit);
        }
        return string.Format("Fixed ({0})", FixedValue);
      }

      internal enum ConstraintType
      {
        FitContent,
        Fixed,
      }
    }

    public Constraint Height
    {
      get => _height;
      set
      {
        if (!Helper.Set(ref _height, value))
          return;
        SetLayoutDirty();
      }
    }

    public bool IsFocused => QuateRel.UI.UIManager.Current.Focused == this;

    public Window Owner { get; set; }

    public bool Pinned { get; set; }

    public Color ShadowColor
    {
      get => Shadow.color;
      set => Shadow.color = value;
    }

    public Constraint Width
    {
      get => _width;
      set
      {
        if (!Helper.Set(ref _width, value))
          return;
        SetLayoutDirty();
      }
    }

    protected virtual CanvasGroup CanvasGroup => _canvasGroup;

    protected virtual Transform Root => _root;

    protected virtual Image Shadow => _shadow;

    public bool Draggable { get; set; } = true;

    private CanvasGroup _canvasGroup;

    private Coroutine _shadowCoroutine;

    private Transform _root;

    private Image _shadow;

    /// <summary>
    /// By default both axes fit their content with no cap and no screen-height limit.
    /// </summary>
    private Constraint _height = Constraint.FitContent().ConfigureConstrainToAvailableSpace(false);

    private Constraint _width = Constraint.FitContent().ConfigureConstrainToAvailableSpace(false);

    private DrivenRectTransformTracker _tracker;

    public override void Hide()
    {
      base.Hide();
      if (QuateRel.UI.UIManager.Current.Focused != this)
        return;
      // Focus goes back to the Owner only when this window was the focused one.
      QuateRel.UI.UIManager.Current.Focus(Owner);
    }

    public void OnDrag(PointerEventData eventData)
    {
      if (!Draggable)
        return;
      if (eventData.button == PointerEventData.InputButton.Left)
      {
        // The pointer delta is divided by UIManager.Scale before it moves the local position. The
        // result is then clamped so the window stays within the allowed screen bounds.
        transform.localPosition += (Vector3) eventData.delta / UIManager.Scale;
        ClampPositionToScreen();
      }
    }

    void ILayoutController.SetLayoutHorizontal()
    {
      // The tracker is cleared only here. This relies on the layout system calling horizontal
      // before vertical, so the X and Y drives are both registered after one pass.
      _tracker.Clear();
      _tracker.Add(this, RectTransform, DrivenTransformProperties.SizeDeltaX);
      RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, GetSizeForAxis(0));
    }

    void ILayoutController.SetLayoutVertical()
    {
      _tracker.Add(this, RectTransform, DrivenTransformProperties.SizeDeltaY);
      RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, GetSizeForAxis(1));
    }

    public override void Show()
    {
      Show(null, false);
    }

    /// <summary>
    /// An already visible window keeps its existing Owner and may only flash a highlight. In both
    /// branches it ends up focused.
    /// </summary>
    public void Show(Window owner, bool highlightIfAlreadyShown = false)
    {
      UIManager.OnWindowShow(this);
      if (IsVisible)
      {
        if (highlightIfAlreadyShown)
          StartCoroutine(AnimateHighlight());
      }
      else
      {
        Owner = owner;
        base.Show();
      }
      QuateRel.UI.UIManager.Current.Focus(this);
    }

    public void ShowOrHighlight()
    {
      Show(null, true);
    }

    public virtual void TryClose()
    {
      Close();
    }

    internal override void OnBlur()
    {
      base.OnBlur();
      // The fade coroutine is assigned after it starts, so at its first step _shadowCoroutine
      // still refers to the previous fade, which it stops.
      _shadowCoroutine = StartCoroutine(FadeShadowAlpha(0.08f));
    }

    internal override void OnFocus()
    {
      base.OnFocus();
      _shadowCoroutine = StartCoroutine(FadeShadowAlpha(0.2f));
    }

    [NotNull]
    protected internal override IEnumerator AnimateHide()
    {
      return Animations.AnimateWindowShowHide(AnimateShowHideDirection.Hide, AnimateShowHideStartBehavior.FromCurrent, CanvasGroup, Root);
    }

    [NotNull]
    protected internal override IEnumerator AnimateShow()
    {
      return Animations.AnimateWindowShowHide(AnimateShowHideDirection.Show, AnimateShowHideStartBehavior.FromCurrent, CanvasGroup, Root);
    }

    protected internal override void InitializeFrame()
    {
      _canvasGroup = GetComponent<CanvasGroup>();
      _canvasGroup.alpha = 0f;
      gameObject.AddComponent<VerticalLayoutGroup>();
      _root = new GameObject("Root", typeof (RectTransform)).transform;
      _root.SetParent(transform);
      Root.gameObject.AddComponent<VerticalLayoutGroup>().childForceExpandHeight = false;
      _shadow = new GameObject("Shadow").AddComponent<Image>();
      _shadow.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
      _shadow.transform.SetParent(Root, false);
      // The shadow ignores layout and is stretched past Root's edges by the given negative
      // offsets, so it draws outside the window body.
      LayoutHelper.Stretch(_shadow.rectTransform, new RectOffset(-23, -23, -22, -21));
      _shadow.sprite = R.Textures.UI.PanelRounded10Shadow;
      _shadow.color = Color.black.WithAlpha(0.08f);
      _shadow.type = Image.Type.Sliced;
      _shadow.raycastTarget = false;
    }

    protected internal override void OnScreenSizeChanged()
    {
      base.OnScreenSizeChanged();
      SetLayoutDirty();
    }

    [NotNull]
    protected virtual IEnumerator AnimateHighlight()
    {
      return Animations.AnimateWindowScaleAndAlpha(CanvasGroup, Root, 0.2f, 1.5f, 1f);
    }

    protected override Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize)
    {
      float GetTailSize(RectTransform.Edge edge)
      {
        return GetAlwaysOnScreenTailSize(rect, edge);
      }
      var num1 = GetTailSize(RectTransform.Edge.Left);
      var num2 = GetTailSize(RectTransform.Edge.Right);
      var num3 = GetTailSize(RectTransform.Edge.Top);
      var num4 = GetTailSize(RectTransform.Edge.Bottom);
      var position = rect.position;
      // Keeps at least 50 units visible at the left, right and bottom edges, and no part above the
      // top edge. With a screen 1920 wide and a window 400 wide, x is clamped to [-350, 1870].
      return new Vector2(Mathf.Clamp(position.x, -rect.width + num1, screenSize.x - num2), Mathf.Clamp(position.y, -rect.height + num4, screenSize.y - num3));
    }

    protected virtual float GetAlwaysOnScreenTailSize(Rect rect, RectTransform.Edge screenEdge)
    {
      if (screenEdge != RectTransform.Edge.Top)
        return 50f;
      // Using the full height as the top tail means the window's top can never go past the
      // screen's top edge.
      return rect.height;
    }

    private IEnumerator FadeShadowAlpha(float target)
    {
      if (_shadowCoroutine != null)
        StopCoroutine(_shadowCoroutine);
      var a = ShadowColor.a;
      var current = a;
      // The loop runs until target - current changes sign, moving alpha by up to 1 per unscaled
      // second. For 0.08 to 0.2 that takes about 0.12 s, and the final assignment then sets the
      // alpha to exactly 0.2.
      var direction = Mathf.Sign(target - a);
      while (direction == Mathf.Sign(target - current))
      {
        ShadowColor = ShadowColor.WithAlpha(current + Mathf.Min(target - current, direction * Time.unscaledDeltaTime));
        yield return null;
        current = ShadowColor.a;
      }
      ShadowColor = ShadowColor.WithAlpha(target);
    }

    private float GetSizeForAxis(int axis)
    {
      var constraint = axis == 0 ? Width : Height;
      var minSize = LayoutUtility.GetMinSize(RectTransform, axis);
      // Fit-content uses the layout's preferred size; Fixed uses its value as it is.
      var b = constraint.Type == Constraint.ConstraintType.FitContent ? LayoutUtility.GetPreferredSize(RectTransform, axis) : constraint.FixedValue;
      var availableScreenHeight = axis == 1 && constraint.ConstrainToAvailableSpace ? UIManager.GetAvailableScreenHeight(170) : float.MaxValue;
      var num = constraint.FitContentLimit ?? float.MaxValue;
      // The min size always wins over the other limits. Example: preferred 800, available height
      // 700 and limit 600 give 600. A min size of 900 would give 900.
      return Mathf.Max(minSize, Mathf.Min(b, availableScreenHeight, num));
    }

    private void SetLayoutDirty()
    {
      // Changes made while the window is inactive don't schedule a rebuild.
      if (!isActiveAndEnabled)
        return;
      LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
    }
  }
}

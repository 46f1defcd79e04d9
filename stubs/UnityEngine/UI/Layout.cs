// Stand-in for the Unity engine: the UI layout system (layout interfaces, LayoutElement, LayoutGroup and the
// horizontal, vertical and grid groups, ContentSizeFitter, LayoutUtility and LayoutRebuilder), computed for real.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public interface ILayoutElement {
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }

		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
	}

	public interface ILayoutController {
		void SetLayoutHorizontal();
		void SetLayoutVertical();
	}

	public interface ILayoutSelfController : ILayoutController {
	}

	/// <summary>Overrides the sizes a layout group reads for its object; -1 leaves a size to the other elements.</summary>
	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour, ILayoutElement {
		[SerializeField] private bool m_IgnoreLayout;
		[SerializeField] private float m_MinWidth = -1f;
		[SerializeField] private float m_MinHeight = -1f;
		[SerializeField] private float m_PreferredWidth = -1f;
		[SerializeField] private float m_PreferredHeight = -1f;
		[SerializeField] private float m_FlexibleWidth = -1f;
		[SerializeField] private float m_FlexibleHeight = -1f;
		[SerializeField] private int m_LayoutPriority = 1;

		public bool ignoreLayout { get { return m_IgnoreLayout; } set { Set(ref m_IgnoreLayout, value); } }
		public float minWidth { get { return m_MinWidth; } set { Set(ref m_MinWidth, value); } }
		public float minHeight { get { return m_MinHeight; } set { Set(ref m_MinHeight, value); } }
		public float preferredWidth { get { return m_PreferredWidth; } set { Set(ref m_PreferredWidth, value); } }
		public float preferredHeight { get { return m_PreferredHeight; } set { Set(ref m_PreferredHeight, value); } }
		public float flexibleWidth { get { return m_FlexibleWidth; } set { Set(ref m_FlexibleWidth, value); } }
		public float flexibleHeight { get { return m_FlexibleHeight; } set { Set(ref m_FlexibleHeight, value); } }
		public int layoutPriority { get { return m_LayoutPriority; } set { Set(ref m_LayoutPriority, value); } }

		public void CalculateLayoutInputHorizontal() {
		}

		public void CalculateLayoutInputVertical() {
		}

		protected override void OnEnable() {
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable() {
			SetDirty();
			base.OnDisable();
		}

		private void Set<T>(ref T field, T value) {
			if (EqualityComparer<T>.Default.Equals(field, value)) {
				return;
			}
			field = value;
			SetDirty();
		}

		private void SetDirty() {
			if (IsActive()) {
				LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
			}
		}
	}

	/// <summary>Places the active children of its RectTransform; subclasses decide where.</summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutController {
		private static readonly List<LayoutGroup> s_Groups = new List<LayoutGroup>();

		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		[NonSerialized] private readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
		[NonSerialized] private Vector2 m_TotalMinSize;
		[NonSerialized] private Vector2 m_TotalPreferredSize;
		[NonSerialized] private Vector2 m_TotalFlexibleSize;
		[NonSerialized] private Transform[] m_LastChildren = new Transform[0];

		protected LayoutGroup() {
			s_Groups.Add(this);
		}

		public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }

		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { SetProperty(ref m_ChildAlignment, value); } }

		protected RectTransform rectTransform => transform as RectTransform;

		/// <summary>The active children that take part in the layout, gathered by CalculateLayoutInputHorizontal.</summary>
		protected List<RectTransform> rectChildren => m_RectChildren;

		public virtual float minWidth => m_TotalMinSize.x;
		public virtual float preferredWidth => m_TotalPreferredSize.x;
		public virtual float flexibleWidth => m_TotalFlexibleSize.x;
		public virtual float minHeight => m_TotalMinSize.y;
		public virtual float preferredHeight => m_TotalPreferredSize.y;
		public virtual float flexibleHeight => m_TotalFlexibleSize.y;
		public virtual int layoutPriority => 0;

		public virtual void CalculateLayoutInputHorizontal() {
			m_RectChildren.Clear();
			Transform t = transform;
			for (int i = 0; i < t.childCount; i++) {
				RectTransform child = t.GetChild(i) as RectTransform;
				if (child == null || !child.gameObject.activeInHierarchy) {
					continue;
				}
				bool ignored = false;
				foreach (LayoutElement element in child.GetComponents<LayoutElement>()) {
					if (element.enabled && element.ignoreLayout) {
						ignored = true;
					}
				}
				if (!ignored) {
					m_RectChildren.Add(child);
				}
			}
		}

		public abstract void CalculateLayoutInputVertical();

		public abstract void SetLayoutHorizontal();

		public abstract void SetLayoutVertical();

		protected float GetTotalMinSize(int axis) => m_TotalMinSize[axis];

		protected float GetTotalPreferredSize(int axis) => m_TotalPreferredSize[axis];

		protected float GetTotalFlexibleSize(int axis) => m_TotalFlexibleSize[axis];

		protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis) {
			m_TotalMinSize[axis] = totalMin;
			m_TotalPreferredSize[axis] = totalPreferred;
			m_TotalFlexibleSize[axis] = totalFlexible;
		}

		/// <summary>Where content of the given size starts on an axis, after padding and by the child alignment.</summary>
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding) {
			float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
			float availableSpace = rectTransform.rect.size[axis];
			float surplus = availableSpace - requiredSpace;
			return (axis == 0 ? padding.left : padding.top) + surplus * GetAlignmentOnAxis(axis);
		}

		/// <summary>0 for left or upper, 0.5 for centre, 1 for right or lower.</summary>
		protected float GetAlignmentOnAxis(int axis) {
			int anchor = (int)childAlignment;
			return axis == 0 ? (anchor % 3) * 0.5f : (anchor / 3) * 0.5f;
		}

		/// <summary>Places a child at pos from the left (axis 0) or top (axis 1) edge, keeping its size.</summary>
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) {
			SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]);
		}

		/// <summary>Places a child at pos from the left (axis 0) or top (axis 1) edge with the given size.</summary>
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size) {
			if (rect == null) {
				return;
			}
			rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
		}

		protected void SetProperty<T>(ref T currentValue, T newValue) {
			if (EqualityComparer<T>.Default.Equals(currentValue, newValue)) {
				return;
			}
			currentValue = newValue;
			SetDirty();
		}

		protected void SetDirty() {
			if (IsActive()) {
				LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable() {
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		protected override void OnRectTransformDimensionsChange() {
			base.OnRectTransformDimensionsChange();
			// Every group marks itself for rebuild here; Unity's LayoutGroup does so only when it
			// is a root group, that is, when its parent holds no layout group.
			SetDirty();
		}

		/// <summary>
		/// Marks for rebuild the active groups whose children were added, removed or reordered since the
		/// last canvas update.
		/// </summary>
		internal static void MarkGroupsWithChangedChildren() {
			foreach (LayoutGroup group in s_Groups.ToArray()) {
				if (group == null) {
					s_Groups.Remove(group);
					continue;
				}
				if (!group.isActiveAndEnabled) {
					continue;
				}
				Transform t = group.transform;
				bool changed = t.childCount != group.m_LastChildren.Length;
				for (int i = 0; !changed && i < t.childCount; i++) {
					changed = !ReferenceEquals(t.GetChild(i), group.m_LastChildren[i]);
				}
				if (!changed) {
					continue;
				}
				Transform[] children = new Transform[t.childCount];
				for (int i = 0; i < children.Length; i++) {
					children[i] = t.GetChild(i);
				}
				group.m_LastChildren = children;
				group.SetDirty();
			}
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		[SerializeField] protected float m_Spacing;
		[SerializeField] protected bool m_ChildForceExpandWidth = true;
		[SerializeField] protected bool m_ChildForceExpandHeight = true;
		[SerializeField] protected bool m_ChildControlWidth = true;
		[SerializeField] protected bool m_ChildControlHeight = true;

		public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { SetProperty(ref m_ChildForceExpandWidth, value); } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { SetProperty(ref m_ChildForceExpandHeight, value); } }
		public bool childControlWidth { get { return m_ChildControlWidth; } set { SetProperty(ref m_ChildControlWidth, value); } }
		public bool childControlHeight { get { return m_ChildControlHeight; } set { SetProperty(ref m_ChildControlHeight, value); } }

		/// <summary>
		/// Sums the children's sizes along the layout direction (with spacing) or takes their largest
		/// across it, plus padding.
		/// </summary>
		protected void CalcAlongAxis(int axis, bool isVertical) {
			float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
			bool controlSize = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			bool forceExpand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
			float totalMin = combinedPadding;
			float totalPreferred = combinedPadding;
			float totalFlexible = 0f;
			bool alongOtherAxis = isVertical ^ (axis == 1);
			foreach (RectTransform child in rectChildren) {
				GetChildSizes(child, axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
				if (alongOtherAxis) {
					totalMin = Mathf.Max(min + combinedPadding, totalMin);
					totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
					totalFlexible = Mathf.Max(flexible, totalFlexible);
				} else {
					totalMin += min + spacing;
					totalPreferred += preferred + spacing;
					totalFlexible += flexible;
				}
			}
			if (!alongOtherAxis && rectChildren.Count > 0) {
				totalMin -= spacing;
				totalPreferred -= spacing;
			}
			totalPreferred = Mathf.Max(totalMin, totalPreferred);
			SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
		}

		/// <summary>
		/// Places the children along an axis: one after another in the layout direction, sharing
		/// surplus space by flexibility; across it, each filling or aligned in the inner size.
		/// </summary>
		protected void SetChildrenAlongAxis(int axis, bool isVertical) {
			float size = rectTransform.rect.size[axis];
			bool controlSize = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			bool forceExpand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
			float alignmentOnAxis = GetAlignmentOnAxis(axis);
			bool alongOtherAxis = isVertical ^ (axis == 1);
			float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
			if (alongOtherAxis) {
				float innerSize = size - combinedPadding;
				foreach (RectTransform child in rectChildren) {
					GetChildSizes(child, axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
					float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0f ? size : preferred);
					float startOffset = GetStartOffset(axis, requiredSpace);
					if (controlSize) {
						SetChildAlongAxis(child, axis, startOffset, requiredSpace);
					} else {
						float offsetInCell = (requiredSpace - child.sizeDelta[axis]) * alignmentOnAxis;
						SetChildAlongAxis(child, axis, startOffset + offsetInCell);
					}
				}
				return;
			}
			float pos = axis == 0 ? padding.left : padding.top;
			float itemFlexibleMultiplier = 0f;
			float surplus = size - GetTotalPreferredSize(axis);
			if (surplus > 0f) {
				if (GetTotalFlexibleSize(axis) == 0f) {
					pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - combinedPadding);
				} else {
					itemFlexibleMultiplier = surplus / GetTotalFlexibleSize(axis);
				}
			}
			float minMaxLerp = 0f;
			if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis)) {
				minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));
			}
			foreach (RectTransform child in rectChildren) {
				GetChildSizes(child, axis, controlSize, forceExpand, out float min, out float preferred, out float flexible);
				float childSize = Mathf.Lerp(min, preferred, minMaxLerp) + flexible * itemFlexibleMultiplier;
				if (controlSize) {
					SetChildAlongAxis(child, axis, pos, childSize);
				} else {
					float offsetInCell = (childSize - child.sizeDelta[axis]) * alignmentOnAxis;
					SetChildAlongAxis(child, axis, pos + offsetInCell);
				}
				pos += childSize + spacing;
			}
		}

		private static void GetChildSizes(RectTransform child, int axis, bool controlSize, bool forceExpand,
			out float min, out float preferred, out float flexible) {
			if (controlSize) {
				min = LayoutUtility.GetMinSize(child, axis);
				preferred = LayoutUtility.GetPreferredSize(child, axis);
				flexible = LayoutUtility.GetFlexibleSize(child, axis);
			} else {
				min = child.sizeDelta[axis];
				preferred = min;
				flexible = 0f;
			}
			if (forceExpand) {
				flexible = Mathf.Max(flexible, 1f);
			}
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		public override void CalculateLayoutInputHorizontal() {
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, false);
		}

		public override void CalculateLayoutInputVertical() {
			CalcAlongAxis(1, false);
		}

		public override void SetLayoutHorizontal() {
			SetChildrenAlongAxis(0, false);
		}

		public override void SetLayoutVertical() {
			SetChildrenAlongAxis(1, false);
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		public override void CalculateLayoutInputHorizontal() {
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, true);
		}

		public override void CalculateLayoutInputVertical() {
			CalcAlongAxis(1, true);
		}

		public override void SetLayoutHorizontal() {
			SetChildrenAlongAxis(0, true);
		}

		public override void SetLayoutVertical() {
			SetChildrenAlongAxis(1, true);
		}
	}

	/// <summary>Places children in cells of one size, row by row from the upper left.</summary>
	public class GridLayoutGroup : LayoutGroup {
		/// <summary>
		/// Unity's GridLayoutGroup also has startCorner and startAxis settings; this stub has
		/// neither, so cells always fill rows from the upper left.
		/// </summary>
		public enum Constraint {
			Flexible,
			FixedColumnCount,
			FixedRowCount
		}

		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
		public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
		public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }
		public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); } }

		public override void CalculateLayoutInputHorizontal() {
			base.CalculateLayoutInputHorizontal();
			int count = rectChildren.Count;
			int minColumns;
			int preferredColumns;
			if (m_Constraint == Constraint.FixedColumnCount) {
				minColumns = preferredColumns = m_ConstraintCount;
			} else if (m_Constraint == Constraint.FixedRowCount) {
				minColumns = preferredColumns = Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f);
			} else {
				minColumns = 1;
				preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(count));
			}
			SetLayoutInputForAxis(
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
				-1f, 0);
		}

		public override void CalculateLayoutInputVertical() {
			int count = rectChildren.Count;
			int rows;
			if (m_Constraint == Constraint.FixedRowCount) {
				rows = m_ConstraintCount;
			} else {
				rows = Mathf.CeilToInt(count / (float)GetColumnCount() - 0.001f);
			}
			float height = padding.vertical + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
			SetLayoutInputForAxis(height, height, -1f, 1);
		}

		public override void SetLayoutHorizontal() {
			SetCellsAlongAxis(0);
		}

		public override void SetLayoutVertical() {
			SetCellsAlongAxis(1);
		}

		private int GetColumnCount() {
			int count = rectChildren.Count;
			if (m_Constraint == Constraint.FixedColumnCount) {
				return m_ConstraintCount;
			}
			if (m_Constraint == Constraint.FixedRowCount) {
				return Mathf.Max(1, Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f));
			}
			float width = rectTransform.rect.size.x;
			return Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
		}

		private void SetCellsAlongAxis(int axis) {
			int count = rectChildren.Count;
			if (count == 0) {
				return;
			}
			int columns = Mathf.Min(GetColumnCount(), count);
			int rows = Mathf.CeilToInt(count / (float)columns - 0.001f);
			float cell = m_CellSize[axis];
			float gap = m_Spacing[axis];
			int cells = axis == 0 ? columns : rows;
			float start = GetStartOffset(axis, cell * cells + gap * (cells - 1));
			for (int i = 0; i < count; i++) {
				int index = axis == 0 ? i % columns : i / columns;
				SetChildAlongAxis(rectChildren[i], axis, start + (cell + gap) * index, cell);
			}
		}
	}

	/// <summary>Sizes its own RectTransform to the minimum or preferred size of its layout elements.</summary>
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour, ILayoutSelfController {
		public enum FitMode {
			Unconstrained,
			MinSize,
			PreferredSize
		}

		[SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

		/// <summary>
		/// Setting a mode here marks a rebuild even when the value is unchanged, whereas Unity's
		/// setters skip equal values.
		/// </summary>
		public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; SetDirty(); } }
		public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; SetDirty(); } }

		public virtual void SetLayoutHorizontal() {
			HandleSelfFittingAlongAxis(0);
		}

		public virtual void SetLayoutVertical() {
			HandleSelfFittingAlongAxis(1);
		}

		private void HandleSelfFittingAlongAxis(int axis) {
			FitMode fit = axis == 0 ? m_HorizontalFit : m_VerticalFit;
			RectTransform rt = transform as RectTransform;
			if (fit == FitMode.Unconstrained || rt == null) {
				return;
			}
			float size = fit == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
			rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
		}

		private void SetDirty() {
			if (IsActive()) {
				LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
			}
		}

		/// <summary>
		/// This stub has no OnDisable, so disabling a fitter marks nothing for rebuild, unlike
		/// Unity's ContentSizeFitter, which marks its layout when disabled.
		/// </summary>
		protected override void OnEnable() {
			base.OnEnable();
			SetDirty();
		}

		protected override void OnRectTransformDimensionsChange() {
			SetDirty();
		}
	}

	/// <summary>Reads layout sizes from the ILayoutElement components on a RectTransform, by priority.</summary>
	public static class LayoutUtility {
		public static float GetMinSize(RectTransform rect, int axis) => axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);

		public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);

		internal static float GetFlexibleSize(RectTransform rect, int axis) =>
			axis == 0 ? GetLayoutProperty(rect, e => e.flexibleWidth, 0f) : GetLayoutProperty(rect, e => e.flexibleHeight, 0f);

		public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0f);

		internal static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0f);

		public static float GetPreferredWidth(RectTransform rect) =>
			Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f));

		public static float GetPreferredHeight(RectTransform rect) =>
			Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f));

		/// <summary>
		/// The value from the enabled layout elements of highest priority (the largest among them);
		/// negative values mean "not set" and are skipped.
		/// </summary>
		private static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue) {
			if (rect == null) {
				return 0f;
			}
			float value = defaultValue;
			int maxPriority = int.MinValue;
			foreach (Component component in rect.GetComponents<Component>()) {
				ILayoutElement element = component as ILayoutElement;
				if (element == null) {
					continue;
				}
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled) {
					continue;
				}
				int priority = element.layoutPriority;
				if (priority < maxPriority) {
					continue;
				}
				float prop = property(element);
				if (prop < 0f) {
					continue;
				}
				if (priority > maxPriority) {
					maxPriority = priority;
					value = prop;
				} else if (prop > value) {
					value = prop;
				}
			}
			return value;
		}
	}

	/// <summary>
	/// Runs layout passes: layout input bottom-up, then placement top-down, horizontal before vertical.
	/// Marked layouts are rebuilt together at the canvas update (see CanvasUpdate).
	/// </summary>
	public static class LayoutRebuilder {
		private static readonly List<RectTransform> s_Marked = new List<RectTransform>();
		private static bool s_Rebuilding;

		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) {
			if (layoutRoot == null) {
				return;
			}
			PerformLayoutCalculation(layoutRoot, e => e.CalculateLayoutInputHorizontal());
			PerformLayoutControl(layoutRoot, c => c.SetLayoutHorizontal());
			PerformLayoutCalculation(layoutRoot, e => e.CalculateLayoutInputVertical());
			PerformLayoutControl(layoutRoot, c => c.SetLayoutVertical());
		}

		/// <summary>Marks for rebuild the topmost object above rect whose parents all hold layout groups.</summary>
		public static void MarkLayoutForRebuild(RectTransform rect) {
			if (rect == null) {
				return;
			}
			RectTransform root = rect;
			for (RectTransform parent = root.parent as RectTransform; parent != null && HasActiveLayoutGroup(parent); parent = parent.parent as RectTransform) {
				root = parent;
			}
			// A rect is marked here even when it has no enabled layout controller and its parent
			// holds no layout group; Unity skips marking such a rect.
			if (!s_Marked.Contains(root)) {
				s_Marked.Add(root);
			}
			CanvasUpdate.Ensure();
		}

		/// <summary>
		/// Rebuilds every layout marked since the last canvas update. Layouts marked while this runs
		/// wait for the next update.
		/// </summary>
		internal static void RebuildMarked() {
			if (s_Rebuilding || s_Marked.Count == 0) {
				return;
			}
			RectTransform[] marked = s_Marked.ToArray();
			s_Marked.Clear();
			s_Rebuilding = true;
			try {
				// Roots are rebuilt in the order they were marked here, while Unity sorts its
				// layout rebuild queue by hierarchy depth first.
				foreach (RectTransform root in marked) {
					if (root != null && root.gameObject.activeInHierarchy) {
						ForceRebuildLayoutImmediate(root);
					}
				}
			} finally {
				s_Rebuilding = false;
			}
		}

		private static bool HasActiveLayoutGroup(RectTransform rect) {
			foreach (LayoutGroup group in rect.GetComponents<LayoutGroup>()) {
				if (group.isActiveAndEnabled) {
					return true;
				}
			}
			return false;
		}

		private static void PerformLayoutCalculation(RectTransform rect, Action<ILayoutElement> action) {
			if (rect == null || !rect.gameObject.activeInHierarchy) {
				return;
			}
			// This stub always descends into the whole active subtree, unlike Unity, which skips a
			// child's subtree when that child has no enabled layout element or layout group.
			for (int i = 0; i < rect.childCount; i++) {
				PerformLayoutCalculation(rect.GetChild(i) as RectTransform, action);
			}
			foreach (Component component in rect.GetComponents<Component>()) {
				if (component is ILayoutElement element && IsEnabled(component)) {
					action(element);
				}
			}
		}

		private static void PerformLayoutControl(RectTransform rect, Action<ILayoutController> action) {
			if (rect == null || !rect.gameObject.activeInHierarchy) {
				return;
			}
			Component[] components = rect.GetComponents<Component>();
			foreach (Component component in components) {
				if (component is ILayoutSelfController controller && IsEnabled(component)) {
					action(controller);
				}
			}
			foreach (Component component in components) {
				if (component is ILayoutController controller && !(component is ILayoutSelfController) && IsEnabled(component)) {
					action(controller);
				}
			}
			// As in the calculation pass, every active child is visited here, whereas Unity stops
			// at a rect that has no enabled layout components.
			for (int i = 0; i < rect.childCount; i++) {
				PerformLayoutControl(rect.GetChild(i) as RectTransform, action);
			}
		}

		private static bool IsEnabled(Component component) {
			Behaviour behaviour = component as Behaviour;
			return behaviour == null || behaviour.isActiveAndEnabled;
		}
	}
}

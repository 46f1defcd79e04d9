// Stand-in for the Unity engine: Selectable, the base of the interactive controls, with its colour-tint states.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	/// <summary>
	/// Only the colour-tint transition is carried out here, where Unity can also swap sprites or
	/// drive an animator. There is no pointer-enter or pointer-exit handling, so the Highlighted
	/// state is never produced, while Unity shows it whenever the pointer is over the control.
	/// </summary>
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler {
		protected enum SelectionState {
			Normal,
			Highlighted,
			Pressed,
			Selected,
			Disabled
		}

		[SerializeField]
		private Navigation m_Navigation = Navigation.defaultNavigation;

		[SerializeField]
		private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

		[SerializeField]
		private Graphic m_TargetGraphic;

		[SerializeField]
		private bool m_Interactable = true;

		// Run-time state, not serialized: a copy made by Instantiate starts fresh.
		[NonSerialized] private bool _isPointerDown;
		[NonSerialized] private bool _hasSelection;

		public Navigation navigation {
			get { return m_Navigation; }
			set { m_Navigation = value; }
		}

		public ColorBlock colors {
			get { return m_Colors; }
			set {
				m_Colors = value;
				OnSetProperty();
			}
		}

		public Graphic targetGraphic {
			get { return m_TargetGraphic; }
			set {
				m_TargetGraphic = value;
				OnSetProperty();
			}
		}

		public bool interactable {
			get { return m_Interactable; }
			set {
				if (m_Interactable == value) {
					return;
				}
				m_Interactable = value;
				if (!m_Interactable && _hasSelection) {
					EventSystem eventSystem = EventSystem.current;
					if (eventSystem != null && eventSystem.currentSelectedGameObject == gameObject) {
						eventSystem.SetSelected(null);
					}
				}
				OnSetProperty();
			}
		}

		/// <summary>The state the control shows now, from interactability, pointer and selection.</summary>
		protected SelectionState currentSelectionState {
			get {
				if (!IsInteractable()) {
					return SelectionState.Disabled;
				}
				if (_isPointerDown) {
					return SelectionState.Pressed;
				}
				if (_hasSelection) {
					return SelectionState.Selected;
				}
				return SelectionState.Normal;
			}
		}

		/// <summary>
		/// Interactable when this control is, and every CanvasGroup above it (up to one that
		/// ignores its parent groups) is.
		/// </summary>
		public virtual bool IsInteractable() {
			if (!m_Interactable) {
				return false;
			}
			for (Transform t = transform; t != null; t = t.parent) {
				bool ignoreParents = false;
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>()) {
					if (group.enabled && !group.interactable) {
						return false;
					}
					if (group.enabled && group.ignoreParentGroups) {
						ignoreParents = true;
					}
				}
				if (ignoreParents) {
					break;
				}
			}
			return true;
		}

		/// <summary>Makes this the EventSystem's selected object.</summary>
		public virtual void Select() {
			EventSystem eventSystem = EventSystem.current;
			if (eventSystem == null) {
				return;
			}
			eventSystem.SetSelected(gameObject);
			_hasSelection = true;
			EvaluateAndTransitionToSelectionState();
		}

		/// <summary>Tints the target graphic with the colour of the state, times the colour multiplier.</summary>
		protected virtual void DoStateTransition(SelectionState state, bool instant) {
			if (!gameObject.activeInHierarchy || m_TargetGraphic == null) {
				return;
			}
			Color tint;
			switch (state) {
			case SelectionState.Highlighted:
				tint = m_Colors.highlightedColor;
				break;
			case SelectionState.Pressed:
				tint = m_Colors.pressedColor;
				break;
			case SelectionState.Selected:
				tint = m_Colors.selectedColor;
				break;
			case SelectionState.Disabled:
				tint = m_Colors.disabledColor;
				break;
			default:
				tint = m_Colors.normalColor;
				break;
			}
			m_TargetGraphic.CrossFadeColor(tint * m_Colors.colorMultiplier, instant ? 0f : m_Colors.fadeDuration, true, true);
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left) {
				return;
			}
			// Unity selects on pointer down only when the navigation mode is not None; this stub
			// ignores the navigation mode and selects any interactable control.
			if (IsInteractable()) {
				Select();
			}
			_isPointerDown = true;
			EvaluateAndTransitionToSelectionState();
		}

		public virtual void OnPointerUp(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left) {
				return;
			}
			_isPointerDown = false;
			EvaluateAndTransitionToSelectionState();
		}

		/// <summary>Called by the EventSystem when another object (or none) becomes selected.</summary>
		internal virtual void OnSelectionLost() {
			_hasSelection = false;
			EvaluateAndTransitionToSelectionState();
		}

		/// <summary>Without a target graphic, the Graphic on the same object is tinted.</summary>
		protected override void Awake() {
			base.Awake();
			if (m_TargetGraphic == null) {
				m_TargetGraphic = GetComponent<Graphic>();
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			EventSystem eventSystem = EventSystem.current;
			_hasSelection = eventSystem != null && eventSystem.currentSelectedGameObject == gameObject;
			DoStateTransition(currentSelectionState, true);
		}

		protected override void OnDisable() {
			_isPointerDown = false;
			_hasSelection = false;
			if (m_TargetGraphic != null) {
				m_TargetGraphic.CrossFadeColor(Color.white, 0f, true, true);
			}
			base.OnDisable();
		}

		private void OnSetProperty() {
			DoStateTransition(currentSelectionState, false);
		}

		private void EvaluateAndTransitionToSelectionState() {
			if (!IsActive()) {
				return;
			}
			DoStateTransition(currentSelectionState, false);
		}
	}

	public struct ColorBlock {
		public Color normalColor { get; set; }

		public Color highlightedColor { get; set; }

		public Color pressedColor { get; set; }

		public Color selectedColor { get; set; }

		public Color disabledColor { get; set; }

		public float colorMultiplier { get; set; }

		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock => new ColorBlock {
			normalColor = new Color32(255, 255, 255, 255),
			highlightedColor = new Color32(245, 245, 245, 255),
			pressedColor = new Color32(200, 200, 200, 255),
			selectedColor = new Color32(245, 245, 245, 255),
			disabledColor = new Color32(200, 200, 200, 128),
			colorMultiplier = 1f,
			fadeDuration = 0.1f
		};
	}

	public struct Navigation {
		/// <summary>
		/// Unity also has Horizontal = 1, Vertical = 2 and Explicit = 4, along with the selectOnUp
		/// and related targets; this stub keeps only None and Automatic.
		/// </summary>
		public enum Mode {
			None = 0,
			Automatic = 3
		}

		public Mode mode { get; set; }

		internal static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
	}
}

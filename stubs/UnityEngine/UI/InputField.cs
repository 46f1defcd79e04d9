// Stand-in for the Unity engine: InputField, editable text kept as data. Text set through the property is validated
// and raises onValueChanged; editing ends (onEndEdit) when the field loses the EventSystem selection or is disabled.
// A host submits as Enter would by invoking onSubmit and then clicking elsewhere (or deselecting).
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class InputField : Selectable {
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> {
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string> {
		}

		public enum LineType {
			SingleLine,
			MultiLineSubmit
		}

		public enum CharacterValidation {
			None,
			Integer,
			Decimal
		}

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] private LineType m_LineType = LineType.SingleLine;
		[SerializeField] private CharacterValidation m_CharacterValidation = CharacterValidation.None;
		[SerializeField] private int m_CharacterLimit;
		[SerializeField] protected string m_Text = "";
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();

		[NonSerialized] private bool m_IsFocused;

		public OnChangeEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public SubmitEvent onEndEdit {
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public SubmitEvent onSubmit {
			get { return m_OnSubmit; }
			set { m_OnSubmit = value; }
		}

		/// <summary>The Text that shows the field's text; it is kept in step with text.</summary>
		public Text textComponent {
			get { return m_TextComponent; }
			set {
				m_TextComponent = value;
				UpdateLabel();
			}
		}

		public LineType lineType {
			get { return m_LineType; }
			set { m_LineType = value; }
		}

		public CharacterValidation characterValidation {
			get { return m_CharacterValidation; }
			set { m_CharacterValidation = value; }
		}

		/// <summary>The most characters the text may hold; 0 means no limit.</summary>
		public int characterLimit {
			get { return m_CharacterLimit; }
			set {
				m_CharacterLimit = Math.Max(0, value);
				if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) {
					text = m_Text.Substring(0, m_CharacterLimit);
				}
			}
		}

		/// <summary>True while the field is being edited.</summary>
		public bool isFocused => m_IsFocused;

		/// <summary>The text; what is set is validated and limited, and a change raises onValueChanged.</summary>
		public string text {
			get { return m_Text; }
			set {
				string next = Validate(value ?? "");
				if (m_Text == next) {
					return;
				}
				m_Text = next;
				UpdateLabel();
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		/// <summary>Selects the field and starts editing, if it is active and interactable.</summary>
		public void ActivateInputField() {
			if (!IsActive() || !IsInteractable()) {
				return;
			}
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != gameObject) {
				Select();
			}
			m_IsFocused = true;
		}

		/// <summary>Ends the edit: onEndEdit is raised if the field was being edited.</summary>
		public void DeactivateInputField() {
			EndEdit();
		}

		public override void OnPointerDown(PointerEventData eventData) {
			base.OnPointerDown(eventData);
			if (eventData.button == PointerEventData.InputButton.Left) {
				ActivateInputField();
			}
		}

		internal override void OnSelectionLost() {
			EndEdit();
			base.OnSelectionLost();
		}

		protected override void OnDisable() {
			EndEdit();
			base.OnDisable();
		}

		private void EndEdit() {
			if (!m_IsFocused) {
				return;
			}
			m_IsFocused = false;
			m_OnEndEdit.Invoke(m_Text);
		}

		private void UpdateLabel() {
			if (m_TextComponent != null) {
				m_TextComponent.text = m_Text;
			}
		}

		/// <summary>Drops characters the validation does not allow and cuts the text to the character limit.</summary>
		private string Validate(string input) {
			string result = input;
			if (m_LineType == LineType.SingleLine) {
				result = result.Replace("\r", "").Replace("\n", "");
			}
			if (m_CharacterValidation != CharacterValidation.None) {
				StringBuilder sb = new StringBuilder();
				bool seenPoint = false;
				foreach (char c in result) {
					if (char.IsDigit(c)) {
						sb.Append(c);
					} else if (c == '-' && sb.Length == 0) {
						sb.Append(c);
					} else if (c == '.' && m_CharacterValidation == CharacterValidation.Decimal && !seenPoint) {
						seenPoint = true;
						sb.Append(c);
					}
				}
				result = sb.ToString();
			}
			if (m_CharacterLimit > 0 && result.Length > m_CharacterLimit) {
				result = result.Substring(0, m_CharacterLimit);
			}
			return result;
		}
	}
}

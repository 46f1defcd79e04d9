// Stand-in for the Unity engine: Toggle and ToggleGroup; a left click flips isOn, and a group keeps one toggle on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Toggle : Selectable, IPointerClickHandler {
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> {
		}

		[SerializeField]
		private ToggleGroup m_Group;

		[SerializeField]
		private bool m_IsOn;

		[SerializeField]
		private ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// <summary>The group this toggle belongs to; turning it on turns the group's other toggles off.</summary>
		public ToggleGroup group {
			get { return m_Group; }
			set {
				if (m_Group != null) {
					m_Group.UnregisterToggle(this);
				}
				m_Group = value;
				if (m_Group != null && IsActive()) {
					m_Group.RegisterToggle(this);
					if (m_IsOn) {
						m_Group.NotifyToggleOn(this);
					}
				}
			}
		}

		public bool isOn {
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		/// <summary>Sets isOn; a toggle in a group cannot be turned off while it is the group's only one on.</summary>
		internal void Set(bool value, bool sendCallback) {
			if (m_IsOn == value) {
				return;
			}
			if (!value && m_Group != null && m_Group.isActiveAndEnabled && !m_Group.AnyOtherToggleOn(this) && sendCallback) {
				return;
			}
			m_IsOn = value;
			if (m_IsOn && m_Group != null && m_Group.isActiveAndEnabled && IsActive()) {
				m_Group.NotifyToggleOn(this);
			}
			if (sendCallback) {
				m_OnValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) {
				return;
			}
			isOn = !isOn;
		}

		protected override void OnEnable() {
			base.OnEnable();
			if (m_Group != null) {
				m_Group.RegisterToggle(this);
				if (m_IsOn) {
					m_Group.NotifyToggleOn(this);
				}
			}
		}

		protected override void OnDisable() {
			if (m_Group != null) {
				m_Group.UnregisterToggle(this);
			}
			base.OnDisable();
		}
	}

	/// <summary>Keeps at most one of its toggles on (switching all off is not allowed, as in Unity's default).</summary>
	public class ToggleGroup : UIBehaviour {
		[NonSerialized] private readonly List<Toggle> m_Toggles = new List<Toggle>();

		internal void RegisterToggle(Toggle toggle) {
			if (!m_Toggles.Contains(toggle)) {
				m_Toggles.Add(toggle);
			}
		}

		internal void UnregisterToggle(Toggle toggle) {
			m_Toggles.Remove(toggle);
		}

		/// <summary>Turns every other toggle of the group off, each raising its onValueChanged.</summary>
		internal void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle other in m_Toggles.ToArray()) {
				if (other != toggle && other.isOn) {
					other.Set(false, false);
					other.onValueChanged.Invoke(false);
				}
			}
		}

		internal bool AnyOtherToggleOn(Toggle toggle) {
			foreach (Toggle other in m_Toggles) {
				if (other != toggle && other.isOn) {
					return true;
				}
			}
			return false;
		}
	}
}

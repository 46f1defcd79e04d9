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

		/// <summary>
		/// On or off; a change raises onValueChanged. Turning on switches the group's other toggles off,
		/// and a toggle cannot be turned off while it is the only one of its group that is on.
		/// </summary>
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) {
					return;
				}
				bool inGroup = m_Group != null && m_Group.isActiveAndEnabled && IsActive();
				if (!value && inGroup && !m_Group.AnyOtherToggleOn(this)) {
					return;
				}
				m_IsOn = value;
				if (m_IsOn && inGroup) {
					m_Group.NotifyToggleOn(this);
				}
				m_OnValueChanged.Invoke(m_IsOn);
			}
		}

		/// <summary>Turns the toggle off because another of its group came on.</summary>
		internal void SwitchOffForGroup() {
			if (!m_IsOn) {
				return;
			}
			m_IsOn = false;
			m_OnValueChanged.Invoke(false);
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
				if (other != toggle) {
					other.SwitchOffForGroup();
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

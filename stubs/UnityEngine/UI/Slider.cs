// Stand-in for the Unity engine: Slider and Scrollbar, values kept in range that raise onValueChanged when they change.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Slider : Selectable {
		[Serializable]
		public class SliderEvent : UnityEvent<float> {
		}

		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public float minValue {
			get { return m_MinValue; }
			set {
				m_MinValue = value;
				Set(m_Value);
			}
		}

		public float maxValue {
			get { return m_MaxValue; }
			set {
				m_MaxValue = value;
				Set(m_Value);
			}
		}

		/// <summary>The value, clamped between minValue and maxValue; a change raises onValueChanged.</summary>
		public virtual float value {
			get { return m_Value; }
			set { Set(value); }
		}

		private void Set(float input) {
			float next = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_Value == next) {
				return;
			}
			m_Value = next;
			m_OnValueChanged.Invoke(next);
		}
	}

	public class Scrollbar : Selectable {
		[Serializable]
		public class ScrollEvent : UnityEvent<float> {
		}

		[SerializeField] private float m_Value;
		[SerializeField] private float m_Size = 0.2f;
		[SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// <summary>The scroll position from 0 to 1; a change raises onValueChanged.</summary>
		public float value {
			get { return m_Value; }
			set {
				float next = Mathf.Clamp01(value);
				if (m_Value == next) {
					return;
				}
				m_Value = next;
				m_OnValueChanged.Invoke(next);
			}
		}

		/// <summary>The handle's share of the bar, from 0 to 1.</summary>
		public float size {
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}
	}
}

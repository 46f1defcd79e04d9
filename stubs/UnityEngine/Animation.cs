// Stand-in for the Unity engine: AnimationCurve, Keyframe, Gradient and the legacy Animation component with its clips;
// clips really move the transforms their curves name, and their events call methods on the animated object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum WrapMode {
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public struct Keyframe {
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve {
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys {
			get { return m_Keys.ToArray(); }
			set {
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		// Adds a key with smooth tangents; returns its index, or -1 when a key already sits at that time.
		public int AddKey(float time, float value) {
			int index = AddKey(new Keyframe(time, value));
			if (index >= 0) {
				for (int i = Math.Max(0, index - 1); i <= Math.Min(m_Keys.Count - 1, index + 1); i++) SmoothTangents(i);
			}
			return index;
		}

		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
			m_Keys.Insert(i, key);
			return i;
		}

		void SmoothTangents(int index) {
			Keyframe k = m_Keys[index];
			float tangent = 0f;
			if (index > 0 && index < m_Keys.Count - 1) {
				Keyframe prev = m_Keys[index - 1], next = m_Keys[index + 1];
				float dt = next.time - prev.time;
				tangent = dt == 0f ? 0f : (next.value - prev.value) / dt;
			} else if (m_Keys.Count > 1) {
				Keyframe other = index == 0 ? m_Keys[1] : m_Keys[index - 1];
				float dt = other.time - k.time;
				tangent = dt == 0f ? 0f : (other.value - k.value) / dt;
			}
			k.inTangent = tangent;
			k.outTangent = tangent;
			m_Keys[index] = k;
		}

		// Cubic Hermite between the surrounding keys; clamped to the first and last key outside them.
		public float Evaluate(float time) {
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}
	}

	public struct GradientColorKey {
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey {
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient {
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys {
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set { m_ColorKeys = (GradientColorKey[])value.Clone(); Array.Sort(m_ColorKeys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public GradientAlphaKey[] alphaKeys {
			get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
			set { m_AlphaKeys = (GradientAlphaKey[])value.Clone(); Array.Sort(m_AlphaKeys, (a, b) => a.time.CompareTo(b.time)); }
		}

		// Colour and alpha each blend linearly between their surrounding keys.
		public Color Evaluate(float time) {
			Color c = Color.white;
			if (m_ColorKeys.Length > 0) {
				c = m_ColorKeys[0].color;
				if (time >= m_ColorKeys[m_ColorKeys.Length - 1].time) c = m_ColorKeys[m_ColorKeys.Length - 1].color;
				else
					for (int i = 1; i < m_ColorKeys.Length; i++)
						if (time < m_ColorKeys[i].time) {
							if (time > m_ColorKeys[i - 1].time)
								c = Color.Lerp(m_ColorKeys[i - 1].color, m_ColorKeys[i].color, Mathf.InverseLerp(m_ColorKeys[i - 1].time, m_ColorKeys[i].time, time));
							else c = m_ColorKeys[i - 1].color;
							break;
						}
			}
			float a = 1f;
			if (m_AlphaKeys.Length > 0) {
				a = m_AlphaKeys[0].alpha;
				if (time >= m_AlphaKeys[m_AlphaKeys.Length - 1].time) a = m_AlphaKeys[m_AlphaKeys.Length - 1].alpha;
				else
					for (int i = 1; i < m_AlphaKeys.Length; i++)
						if (time < m_AlphaKeys[i].time) {
							if (time > m_AlphaKeys[i - 1].time)
								a = Mathf.Lerp(m_AlphaKeys[i - 1].alpha, m_AlphaKeys[i].alpha, Mathf.InverseLerp(m_AlphaKeys[i - 1].time, m_AlphaKeys[i].time, time));
							else a = m_AlphaKeys[i - 1].alpha;
							break;
						}
			}
			c.a = a;
			return c;
		}
	}

	public sealed class AnimationEvent {
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
	}

	public sealed class AnimationClip : Object {
		internal struct Binding {
			public string path;
			public Type type;
			public string property;
			public AnimationCurve curve;
		}

		internal readonly List<Binding> m_Bindings = new List<Binding>();
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public bool legacy { get; set; }
		public WrapMode wrapMode { get; set; }

		// The time of the last key of any curve.
		public float length {
			get {
				float end = 0f;
				foreach (Binding b in m_Bindings)
					if (b.curve != null && b.curve.length > 0) end = Math.Max(end, b.curve[b.curve.length - 1].time);
				return end;
			}
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) {
			m_Bindings.RemoveAll(b => b.path == relativePath && b.type == type && b.property == propertyName);
			if (curve != null) m_Bindings.Add(new Binding { path = relativePath, type = type, property = propertyName, curve = curve });
		}

		public void AddEvent(AnimationEvent evt) {
			m_Events.Add(evt);
			m_Events.Sort((a, b) => a.time.CompareTo(b.time));
		}

		// Puts the object's transforms in the pose the curves give at the time.
		public void SampleAnimation(GameObject go, float time) {
			foreach (Binding b in m_Bindings) {
				if (b.type != typeof(Transform)) continue;
				Transform t = string.IsNullOrEmpty(b.path) ? go.transform : go.transform.Find(b.path);
				if (t == null) continue;
				int dot = b.property.LastIndexOf('.');
				if (dot < 0) continue;
				string member = b.property.Substring(0, dot).TrimStart('m', '_');
				int axis = b.property[dot + 1] - 'x';
				if (axis < 0 || axis > 2) continue;
				float value = b.curve.Evaluate(time);
				switch (member.ToLowerInvariant()) {
					case "localposition": { Vector3 v = t.localPosition; v[axis] = value; t.localPosition = v; break; }
					case "localscale": { Vector3 v = t.localScale; v[axis] = value; t.localScale = v; break; }
					case "localeuler":
					case "localeulerangles":
					case "localeuleranglesraw": { Vector3 v = t.localEulerAngles; v[axis] = value; t.localEulerAngles = v; break; }
				}
			}
		}
	}

	public sealed class AnimationState {
		internal AnimationClip m_Clip;
		internal bool m_Playing;

		public string name { get; internal set; }
		public AnimationClip clip { get { return m_Clip; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return m_Clip.length; } }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class Animation : Behaviour {
		static readonly List<WeakReference<Animation>> s_Live = new List<WeakReference<Animation>>();

		readonly List<AnimationState> m_States = new List<AnimationState>();
		[NonSerialized] bool m_Registered; // a copy made by Instantiate registers itself when it first plays

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] {
			get { return m_States.Find(s => s.name == name); }
		}

		public bool isPlaying {
			get { return m_States.Exists(s => s.m_Playing); }
		}

		public void AddClip(AnimationClip clip, string newName) {
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState { name = newName, m_Clip = clip, wrapMode = wrapMode });
		}

		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in m_States) s.m_Playing = false;
			state.m_Playing = true;
			state.time = 0f;
			if (!m_Registered) {
				m_Registered = true;
				s_Live.Add(new WeakReference<Animation>(this));
			}
			return true;
		}

		public void Stop() {
			foreach (AnimationState s in m_States) {
				s.m_Playing = false;
				s.time = 0f;
			}
		}

		// Applies every playing state at its current time.
		public void Sample() {
			foreach (AnimationState s in m_States)
				if (s.m_Playing) s.m_Clip.SampleAnimation(gameObject, WrappedTime(s));
		}

		WrapMode EffectiveWrap(AnimationState s) {
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			if (wrapMode != WrapMode.Default) return wrapMode;
			return s.m_Clip.wrapMode;
		}

		float WrappedTime(AnimationState s) {
			float length = s.length;
			if (length <= 0f) return 0f;
			switch (EffectiveWrap(s)) {
				case WrapMode.Loop: return Mathf.Repeat(s.time, length);
				case WrapMode.PingPong: return Mathf.PingPong(s.time, length);
				default: return Mathf.Clamp(s.time, 0f, length);
			}
		}

		void Advance(float deltaTime) {
			if (!isActiveAndEnabled) return;
			foreach (AnimationState s in m_States.ToArray()) {
				if (!s.m_Playing) continue;
				float before = WrappedTime(s);
				s.time += deltaTime * s.speed;
				float after = WrappedTime(s);
				s.m_Clip.SampleAnimation(gameObject, after);
				FireEvents(s, before, after);
				WrapMode wrap = EffectiveWrap(s);
				if ((wrap == WrapMode.Once || wrap == WrapMode.Default) && s.time >= s.length) Stop();
			}
		}

		void FireEvents(AnimationState s, float from, float to) {
			if (to == from) return;
			foreach (AnimationEvent e in s.m_Clip.m_Events) {
				bool crossed = to > from ? e.time > from && e.time <= to : e.time > to && e.time <= from;
				if (crossed) SendEvent(e);
			}
		}

		void SendEvent(AnimationEvent e) {
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) {
				MethodInfo method = mb.GetType().GetMethod(e.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null) continue;
				try {
					method.Invoke(mb, method.GetParameters().Length == 1 ? new object[] { e.intParameter } : null);
				} catch (TargetInvocationException ex) {
					Debug.LogException(ex.InnerException ?? ex, mb);
				}
			}
		}

		internal static void AdvanceAll(float deltaTime) {
			s_Live.RemoveAll(w => !w.TryGetTarget(out Animation a) || a.m_Destroyed);
			foreach (WeakReference<Animation> w in s_Live.ToArray())
				if (w.TryGetTarget(out Animation a)) a.Advance(deltaTime);
		}
	}
}

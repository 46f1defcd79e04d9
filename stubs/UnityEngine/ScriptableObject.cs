// Stand-in for the Unity engine: ScriptableObject, a data asset created with CreateInstance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class ScriptableObject : Object {
		static readonly List<WeakReference<ScriptableObject>> s_Live = new List<WeakReference<ScriptableObject>>();

		public ScriptableObject() {
			s_Live.Add(new WeakReference<ScriptableObject>(this));
		}

		internal static IEnumerable<ScriptableObject> AllLive() {
			s_Live.RemoveAll(w => !w.TryGetTarget(out ScriptableObject so) || so.m_Destroyed);
			return s_Live.Select(w => { w.TryGetTarget(out ScriptableObject so); return so; }).Where(so => so != null).ToArray();
		}

		public static ScriptableObject CreateInstance(Type type) {
			// A type not derived from ScriptableObject makes this cast throw; Unity logs an error
			// and returns null.
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			MethodInfo awake = FindMessage(type, "Awake");
			MethodInfo onEnable = FindMessage(type, "OnEnable");
			so.Send(awake);
			so.Send(onEnable);
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		internal static MethodInfo FindMessage(Type type, string name) {
			for (Type t = type; t != null && t != typeof(ScriptableObject); t = t.BaseType) {
				MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null) return mi;
			}
			return null;
		}

		void Send(MethodInfo method) {
			if (method == null) return;
			try {
				method.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e, this);
			}
		}

		internal override void DestroyNow() {
			if (m_Destroyed) return;
			Send(FindMessage(GetType(), "OnDisable"));
			Send(FindMessage(GetType(), "OnDestroy"));
			m_Destroyed = true;
		}
	}
}

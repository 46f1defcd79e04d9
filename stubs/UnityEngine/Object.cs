// Stand-in for the Unity engine: Object, the base of every engine object (identity, destruction, Instantiate, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int s_NextInstanceId;

		int m_InstanceID;
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyQueued;

		// A component shares its GameObject's name.
		public string name {
			get {
				if (this is Component c && !ReferenceEquals(c.m_GameObject, null)) return c.m_GameObject.name;
				return m_Name;
			}
			set {
				if (this is Component c && !ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.name = value;
				else m_Name = value ?? "";
			}
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() {
			// The id is given on the first call and counts up from 1, so sorting by it follows the
			// order of the first GetInstanceID calls rather than of creation; Unity gives every
			// object its id when the object is made, negative for objects made at run time.
			if (m_InstanceID == 0) m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceId);
			return m_InstanceID;
		}

		public override int GetHashCode() { return GetInstanceID(); }
		public override bool Equals(object other) {
			if (other == null) return !IsAlive(this);
			return ReferenceEquals(this, other);
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

		public static bool operator ==(Object x, Object y) {
			bool xNull = !IsAlive(x), yNull = !IsAlive(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return IsAlive(exists); }

		// Destruction --------------------------------------------------------------------------------

		// Destroys the object at the end of the current frame (or after t seconds).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (!IsAlive(obj)) return;
			PlayerLoop.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored and any live object is destroyed at once, an asset too;
		/// Unity refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) {
			if (!IsAlive(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component c) go = c.gameObject;
			if (!IsAlive(go)) return;
			go = go.transform.root.gameObject;
			go.m_Scene = SceneManagement.SceneManager.DontDestroyScene;
		}

		// Finding -------------------------------------------------------------------------------------

		static IEnumerable<Object> EnumerateObjects(Type type, bool includeInactive) {
			foreach (GameObject go in GameObject.AllLive()) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (go.transform.root.gameObject.m_Scene == null) continue; // assets and copies being built
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (IsAlive(c) && type.IsInstanceOfType(c)) yield return c;
			}
			foreach (ScriptableObject so in ScriptableObject.AllLive())
				if (type.IsInstanceOfType(so)) yield return so;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)EnumerateObjects(typeof(T), false).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return EnumerateObjects(typeof(T), false).Cast<T>().ToArray(); }
		public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object {
			T[] found = EnumerateObjects(typeof(T), false).Cast<T>().ToArray();
			if (sortMode == FindObjectsSortMode.InstanceID) Array.Sort(found, (a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
			return found;
		}

		// Instantiate ----------------------------------------------------------------------------------

		public static Object Instantiate(Object original) { return ObjectCloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return ObjectCloner.Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) {
			return ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return ObjectCloner.Clone(original, null, false, position, rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) {
			return ObjectCloner.Clone(original, parent, false, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate((Object)original, position, rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
			return (T)Instantiate((Object)original, position, rotation, parent);
		}
	}

	public enum FindObjectsSortMode {
		None = 0,
		InstanceID = 1
	}

	[Flags]
	public enum HideFlags {
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}
}

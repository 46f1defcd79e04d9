// Stand-in for the Unity engine: the copying behind Object.Instantiate. A GameObject is copied with its children and
// its components' serialized field values (a null serialized array or list comes back empty); references into the
// copied hierarchy are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine {
	static class ObjectCloner {
		sealed class RefComparer : IEqualityComparer<object> {
			public static readonly RefComparer Instance = new RefComparer();
			public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
			public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
		}

		static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceGo == null) return CloneAsset(original);

			var map = new Dictionary<object, object>(RefComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CreateHierarchy(sourceGo, map, pairs);
			clone.name = sourceGo.name + "(Clone)";
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);

			Transform t = clone.transform;
			if (parent != null) {
				if (worldPositionStays && position == null) {
					Vector3 p = t.localPosition;
					Quaternion r = t.localRotation;
					Vector3 s = t.localScale;
					t.SetParentForClone(parent);
					t.position = p;
					t.rotation = r;
					Vector3 ps = parent.lossyScale;
					t.localScale = new Vector3(ps.x == 0f ? 0f : s.x / ps.x, ps.y == 0f ? 0f : s.y / ps.y, ps.z == 0f ? 0f : s.z / ps.z);
				} else {
					t.SetParentForClone(parent);
				}
			} else {
				clone.m_Scene = SceneManagement.SceneManager.ActiveSceneData;
			}
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;

			// switch the copy on: Awake and OnEnable for the whole copied hierarchy
			ApplyActive(clone);
			foreach (var pair in pairs)
				if (pair.Value is MonoBehaviour mb) PlayerLoop.ComponentRegistered(mb);
			if (clone.activeInHierarchy) PlayerLoop.HierarchyActiveChanged(clone, true);

			if (original is Component comp) return (Object)map[comp];
			return clone;
		}

		static void ApplyActive(GameObject go) {
			go.SetActiveSelfSilently(go.m_ActiveSelfAfterClone);
			foreach (Transform child in go.transform.m_Children) ApplyActive(child.gameObject);
		}

		static GameObject CreateHierarchy(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			Transform st = source.transform;
			var go = new GameObject(source.name, st.GetType(), source.activeSelf);
			go.layer = source.layer;
			go.tag = source.tag;
			go.isStatic = source.isStatic;
			map[source] = go;
			Transform t = go.transform;
			t.CopyLocalFrom(st);
			map[st] = t;
			foreach (Component c in source.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AddClonedComponent(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_Children) {
				GameObject childCopy = CreateHierarchy(child.gameObject, map, pairs);
				t.AttachClonedChild(childCopy.transform);
			}
			return go;
		}

		// A non-GameObject asset (Material, Mesh, ScriptableObject...): a field-by-field copy.
		static Object CloneAsset(Object original) {
			var map = new Dictionary<object, object>(RefComparer.Instance);
			Object copy;
			try {
				copy = (Object)Activator.CreateInstance(original.GetType(), true);
			} catch (MissingMethodException) {
				copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			}
			map[original] = copy;
			// allFields is true, so the copy takes every field of the asset, private and
			// [NonSerialized] ones included; Unity's Instantiate copies only an asset's serialized
			// fields, and the rest start at their defaults.
			CopyFields(original, copy, map, true);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static FieldInfo[] FieldsOf(Type type) {
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				if (t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					list.Add(f);
			}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		static bool IsEngineType(Type t) { return t.Assembly == s_EngineAssembly; }

		static bool IsSerialized(FieldInfo f) {
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) return false;
			if (IsEngineType(f.DeclaringType)) return true;
			if (f.IsInitOnly) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map) { CopyFields(source, target, map, false); }

		static void CopyFields(object source, object target, Dictionary<object, object> map, bool allFields) {
			foreach (FieldInfo f in FieldsOf(source.GetType())) {
				if (!allFields && !IsSerialized(f)) continue;
				if (f.IsLiteral) continue;
				bool engineOwned = allFields || IsEngineType(f.DeclaringType);
				object value = f.GetValue(source);
				object copy;
				// the engine serializes no null array or list: a script's serialized one comes back empty
				if (value == null && !engineOwned && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
				else if (TryCopyValue(value, map, engineOwned, out copy)) f.SetValue(target, copy);
			}
		}

		// Copies one serialized value; false when the value is of a kind the engine does not serialize (the
		// copy keeps what its constructor gave it).
		static bool TryCopyValue(object value, Dictionary<object, object> map, bool engineOwned, out object copy) {
			copy = value;
			if (value == null) return true;
			if (value is Object uo) {
				object mapped;
				if (map.TryGetValue(uo, out mapped)) copy = mapped;
				return true;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return true;
			// Every struct is copied whole, private fields included, whether or not it is
			// [Serializable]; Unity serializes a struct only when it is marked [Serializable], and
			// then only its serialized fields, so the rest come back as defaults there.
			if (type.IsValueType) return true;
			if (value is Delegate) return engineOwned;
			object done;
			// An object already copied maps to its copy, so two fields sharing one instance still
			// share one in the clone and cycles close on themselves; Unity's plain serialization
			// copies a [Serializable] class by value at each reference, making separate instances.
			if (map.TryGetValue(value, out done)) { copy = done; return true; }
			if (value is Array array) {
				var result = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = result;
				for (int i = 0; i < array.Length; i++) {
					object e;
					if (!TryCopyValue(array.GetValue(i), map, engineOwned, out e)) return engineOwned;
					result.SetValue(e, i);
				}
				copy = result;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				map[value] = list;
				foreach (object item in (IList)value) {
					object e;
					if (!TryCopyValue(item, map, engineOwned, out e)) return engineOwned;
					list.Add(e);
				}
				copy = list;
				return true;
			}
			// The game's [Serializable] classes are copied deeply, as the engine serializes them; .NET collections
			// other than List are not serialized (the copy keeps its own), except inside the stand-in's own types.
			bool serializable = type.IsDefined(typeof(SerializableAttribute), false);
			bool gameSerializable = serializable && !(type.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
			if (IsEngineType(type) || gameSerializable || engineOwned && serializable) {
				object obj;
				try {
					obj = Activator.CreateInstance(type, true);
				} catch (MissingMethodException) {
					obj = RuntimeHelpers.GetUninitializedObject(type);
				}
				map[value] = obj;
				CopyFields(value, obj, map, true);
				copy = obj;
				return true;
			}
			return engineOwned;
		}
	}
}

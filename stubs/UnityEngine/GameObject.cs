// Stand-in for the Unity engine: GameObject, a named node holding components, with active state, layer and tag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public sealed class GameObject : Object {
		// every GameObject in creation order; destroyed ones are swept out once they are many
		static readonly List<GameObject> s_Live = new List<GameObject>();
		static int s_DeadCount;

		internal readonly List<Component> m_Components = new List<Component>();
		internal SceneData m_Scene;
		bool m_ActiveSelf = true;

		/// <summary>
		/// Any int is stored in this stub, while Unity accepts only layers 0 to 31 and reports an
		/// error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, where Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, (Type[])null) { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Init(typeof(Transform), SceneManager.ActiveSceneData);
			if (components != null)
				foreach (Type t in components) AddComponent(t);
		}

		// Used by the cloner: an object outside any scene, not yet active, whose Transform has the given type.
		internal GameObject(string name, Type transformType, bool activeSelf) {
			this.name = name;
			m_ActiveSelf = false;
			Init(transformType, null);
			m_ActiveSelfAfterClone = activeSelf;
		}
		internal bool m_ActiveSelfAfterClone;

		// A prefab asset: active in itself, but outside every scene, so its behaviours never wake.
		internal bool m_IsAsset;
		internal static GameObject CreateAsset(string name) {
			var go = new GameObject(name, typeof(Transform), true);
			go.m_IsAsset = true;
			go.m_ActiveSelf = true;
			return go;
		}

		void Init(Type transformType, SceneData scene) {
			m_Scene = scene;
			var t = (Transform)Activator.CreateInstance(transformType, true);
			t.m_GameObject = this;
			m_Components.Add(t);
			s_Live.Add(this);
		}

		internal static GameObject[] AllLive() {
			if (s_DeadCount > 0) {
				s_Live.RemoveAll(g => g.m_Destroyed);
				s_DeadCount = 0;
			}
			return s_Live.ToArray();
		}
		static void Forget() {
			if (++s_DeadCount > 1024 && s_DeadCount > s_Live.Count / 2) {
				s_Live.RemoveAll(g => g.m_Destroyed);
				s_DeadCount = 0;
			}
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Scene scene {
			get {
				var root = transform.root.gameObject;
				return new Scene(root.m_Scene);
			}
		}

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy {
			get {
				if (m_Destroyed || !m_ActiveSelf || m_IsAsset) return false;
				Transform p = transform.parent;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) PlayerLoop.HierarchyActiveChanged(this, now);
		}

		// used by the cloner to switch on a finished clone
		internal void SetActiveSelfSilently(bool value) { m_ActiveSelf = value; }

		/// <summary>
		/// Tags are compared as plain strings, so a tag that is not defined just gives false, where
		/// Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		// Components ------------------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
			if (typeof(Transform).IsAssignableFrom(componentType)) {
				if (componentType == typeof(RectTransform) && !(transform is RectTransform)) {
					ReplaceTransform(typeof(RectTransform));
					return transform;
				}
				return null;
			}
			foreach (Type required in RequireComponentAttribute.RequiredTypes(componentType)) {
				if (typeof(Transform).IsAssignableFrom(required)) {
					if (required == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(typeof(RectTransform));
					continue;
				}
				if (GetComponent(required) == null) {
					Type concrete = required;
					if (concrete.IsAbstract || concrete.IsInterface) continue;
					AddComponent(concrete);
				}
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb) PlayerLoop.ComponentAdded(mb);
			return c;
		}

		void ReplaceTransform(Type transformType) {
			Transform old = transform;
			var t = (Transform)Activator.CreateInstance(transformType, true);
			t.m_GameObject = this;
			t.CopyTransformFrom(old);
			m_Components[0] = t;
			old.m_Destroyed = true;
		}

		internal void AddClonedComponent(Component c) {
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		internal void RemoveComponent(Component c) { m_Components.Remove(c); }

		public T GetComponent<T>() {
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) {
			component = GetComponent<T>();
			return component != null && !(component is Object o && o == null);
		}

		public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) {
			return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		// The object searched from always counts; below it, inactive objects are left out unless asked for. (The game
		// relies on this: it gathers the objects spawned under an inactive holder this way before activating them.)
		IEnumerable<GameObject> SelfAndDescendants(bool includeInactive) {
			yield return this;
			foreach (Transform child in transform.m_Children.ToArray()) {
				if (!includeInactive && !child.gameObject.activeSelf) continue;
				foreach (GameObject go in child.gameObject.SelfAndDescendants(includeInactive))
					yield return go;
			}
		}

		IEnumerable<GameObject> SelfAndAncestors(bool includeInactive) {
			for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) {
			foreach (GameObject go in SelfAndDescendants(includeInactive)) {
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) {
			foreach (GameObject go in SelfAndDescendants(includeInactive)) {
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) {
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive) {
			foreach (GameObject go in SelfAndAncestors(includeInactive)) {
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public Component GetComponentInParent(Type type) {
			foreach (GameObject go in SelfAndAncestors(false)) {
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		// A primitive with a mesh, renderer and collider; the quad's mesh is built, other shapes get their unit bounds.
		public static GameObject CreatePrimitive(PrimitiveType type) {
			var go = new GameObject(type.ToString());
			var mesh = new Mesh { name = type.ToString() };
			if (type == PrimitiveType.Quad) {
				mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
				mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
				mesh.triangles = new[] { 0, 3, 1, 3, 0, 2 };
				mesh.RecalculateNormals();
			} else {
				// Capsule and cylinder also get a one-unit cube of bounds in this stub, while
				// Unity's capsule and cylinder are two units tall.
				mesh.bounds = new Bounds(Vector3.zero, type == PrimitiveType.Plane ? new Vector3(10f, 0f, 10f) : Vector3.one);
			}
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>();
			// Spheres, capsules and cylinders get a BoxCollider in this stub, where Unity gives a
			// sphere a SphereCollider and the other two a CapsuleCollider.
			if (type == PrimitiveType.Quad || type == PrimitiveType.Plane) go.AddComponent<MeshCollider>().sharedMesh = mesh;
			else go.AddComponent<BoxCollider>().size = mesh.bounds.size;
			return go;
		}

		internal override void DestroyNow() {
			if (m_Destroyed) return;
			if (activeInHierarchy) PlayerLoop.HierarchyActiveChanged(this, false);
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.DestroyNow();
			for (int i = m_Components.Count - 1; i >= 1; i--)
				m_Components[i].DestroyNow();
			Transform parent = transform.parent;
			if (!ReferenceEquals(parent, null)) parent.m_Children.Remove(transform);
			transform.m_Parent = null;
			transform.m_Destroyed = true;
			m_Destroyed = true;
			Forget();
		}
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) { }
	}

	public class UnassignedReferenceException : Exception {
	}
}

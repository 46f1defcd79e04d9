// Stand-in for the Unity engine: Resources.Load. A path with a view file (Resources/<path>.json under the working
// directory, see ViewLoader) gives that prefab, or the asked component on its root; any other path gives a blank
// placeholder of the asked type (missing art stays blank). A ScriptableObject's file holds just its fields; a TextAsset's is <path>.txt. Each is made once and returned again on later loads.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance) {
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && asset != null) return asset;
			GameObject view = LoadView(path, systemTypeInstance);
			if (view != null) asset = typeof(Component).IsAssignableFrom(systemTypeInstance) ? view.GetComponent(systemTypeInstance) : view;
			else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && ViewLoader.FileFor(path) != null) asset = ViewLoader.LoadScriptableObject(ViewLoader.FileFor(path), systemTypeInstance);
			else asset = CreatePlaceholder(path, systemTypeInstance);
			if (asset == null) return null;
			s_Loaded[key] = asset;
			return asset;
		}

		static readonly Dictionary<string, GameObject> s_Views = new Dictionary<string, GameObject>();

		// The view file's prefab, made once per path whatever type is asked; null when the path has no view file.
		static GameObject LoadView(string path, Type type) {
			if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
			GameObject view;
			if (!s_Views.TryGetValue(path, out view)) {
				string file = ViewLoader.FileFor(path);
				if (file == null) return null;
				view = s_Views[path] = ViewLoader.Load(file);
			}
			return view;
		}

		// A text asset's file, Resources/<path>.txt under the working directory, as Unity reads .txt files; else empty.
		static string TextFor(string path) {
			string file = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Resources", path + ".txt");
			return System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : "";
		}

		static Object CreatePlaceholder(string path, Type type) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreateAsset(name);
			if (typeof(Component).IsAssignableFrom(type)) {
				// a prefab whose root carries the asked component
				GameObject prefab = GameObject.CreateAsset(name);
				if (typeof(Transform).IsAssignableFrom(type)) {
					if (type == typeof(RectTransform)) prefab.AddComponent<RectTransform>();
					return prefab.transform;
				}
				return prefab.AddComponent(type);
			}
			Object asset;
			if (typeof(ScriptableObject).IsAssignableFrom(type)) asset = ScriptableObject.CreateInstance(type);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(1, 1);
			else if (type == typeof(Sprite)) asset = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
			else if (type == typeof(Material)) asset = new Material(Shader.Find(name));
			else if (type == typeof(Shader)) return Shader.Find(path);
			else if (type == typeof(TextAsset)) asset = new TextAsset(TextFor(path));
			else {
				try {
					asset = (Object)Activator.CreateInstance(type, true);
				} catch (MissingMethodException) {
					asset = (Object)RuntimeHelpers.GetUninitializedObject(type);
				}
			}
			asset.name = name;
			return asset;
		}
	}
}

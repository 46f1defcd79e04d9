// Stand-in for the Unity engine: Material and Shader as property maps (by name and by PropertyToID) with keywords.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Shader : Object {
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();
		internal static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();

		public static int PropertyToID(string name) {
			int id;
			if (!s_Ids.TryGetValue(name, out id)) {
				id = s_Ids.Count + 1;
				s_Ids[name] = id;
			}
			return id;
		}

		// There are no compiled shaders here: every name finds a shader of that name.
		public static Shader Find(string name) {
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s)) {
				s = new Shader { name = name };
				s_Shaders[name] = s;
			}
			return s;
		}

		public static void EnableKeyword(string keyword) { s_GlobalKeywords.Add(keyword); }
		public static void SetKeyword(ref UnityEngine.Rendering.GlobalKeyword keyword, bool value) {
			if (value) s_GlobalKeywords.Add(keyword.name);
			else s_GlobalKeywords.Remove(keyword.name);
		}
		public static void DisableKeyword(string keyword) { s_GlobalKeywords.Remove(keyword); }

		public static void SetGlobalFloat(string name, float value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalFloat(int nameID, float value) { s_Globals[nameID] = value; }
		public static void SetGlobalColor(string name, Color value) { s_Globals[PropertyToID(name)] = (Vector4)value; }
		public static void SetGlobalColor(int nameID, Color value) { s_Globals[nameID] = (Vector4)value; }
		public static void SetGlobalVector(string name, Vector4 value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(int nameID, Vector4 value) { s_Globals[nameID] = value; }
		public static void SetGlobalMatrix(int nameID, Matrix4x4 value) { s_Globals[nameID] = value; }
		public static void SetGlobalTexture(string name, Texture value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalTexture(int nameID, Texture value) { s_Globals[nameID] = value; }
		public static float GetGlobalFloat(string name) { return GetGlobalFloat(PropertyToID(name)); }
		public static float GetGlobalFloat(int nameID) { object v; return s_Globals.TryGetValue(nameID, out v) && v is float f ? f : 0f; }
		public static Vector4 GetGlobalVector(string name) { return GetGlobalVector(PropertyToID(name)); }
		public static Vector4 GetGlobalVector(int nameID) { object v; return s_Globals.TryGetValue(nameID, out v) && v is Vector4 f ? f : Vector4.zero; }
		public static Color GetGlobalColor(string name) { return GetGlobalVector(name); }
		public static Color GetGlobalColor(int nameID) { return GetGlobalVector(nameID); }
	}

	public class Material : Object {
		Dictionary<int, object> m_Properties = new Dictionary<int, object>();
		HashSet<string> m_Keywords = new HashSet<string>();
		int m_RenderQueue = -1;

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; m_RenderQueue = source.m_RenderQueue; }

		public void CopyPropertiesFromMaterial(Material mat) {
			m_Properties = new Dictionary<int, object>(mat.m_Properties);
			m_Keywords = new HashSet<string>(mat.m_Keywords);
		}

		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }

		T Get<T>(int id, T fallback) {
			object v;
			if (m_Properties.TryGetValue(id, out v) && v is T t) return t;
			if (Shader.s_Globals.TryGetValue(id, out v) && v is T g) return g;
			return fallback;
		}

		/// <summary>
		/// Only properties already set on this material count here, so a property the shader
		/// declares but that was never set gives false; Unity's HasProperty instead asks whether
		/// the material's shader has the property.
		/// </summary>
		public bool HasProperty(string name) { return m_Properties.ContainsKey(Shader.PropertyToID(name)); }
		/// <summary>
		/// Same rule as the name overload: true only for an ID that has been set on this material,
		/// not for one the shader merely declares.
		/// </summary>
		public bool HasProperty(int nameID) { return m_Properties.ContainsKey(nameID); }

		public void SetFloat(string name, float value) { m_Properties[Shader.PropertyToID(name)] = value; }
		public void SetFloat(int nameID, float value) { m_Properties[nameID] = value; }
		public float GetFloat(string name) { return Get(Shader.PropertyToID(name), 0f); }
		public float GetFloat(int nameID) { return Get(nameID, 0f); }
		public void SetColor(string name, Color value) { m_Properties[Shader.PropertyToID(name)] = (Vector4)value; }
		public void SetColor(int nameID, Color value) { m_Properties[nameID] = (Vector4)value; }
		public Color GetColor(string name) { return Get(Shader.PropertyToID(name), Vector4.zero); }
		public Color GetColor(int nameID) { return Get(nameID, Vector4.zero); }
		public void SetVector(string name, Vector4 value) { m_Properties[Shader.PropertyToID(name)] = value; }
		public void SetVector(int nameID, Vector4 value) { m_Properties[nameID] = value; }
		public Vector4 GetVector(string name) { return Get(Shader.PropertyToID(name), Vector4.zero); }
		public void SetTexture(string name, Texture value) { m_Properties[Shader.PropertyToID(name)] = value; }
		public void SetTexture(int nameID, Texture value) { m_Properties[nameID] = value; }
		public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
		public Texture GetTexture(int nameID) { object v; return m_Properties.TryGetValue(nameID, out v) ? v as Texture : null; }

		const string MainTex = "_MainTex";
		const string MainColor = "_Color";
		public Texture mainTexture { get { return GetTexture(MainTex); } set { SetTexture(MainTex, value); } }
		public Color color { get { return HasProperty(MainColor) ? GetColor(MainColor) : Color.white; } set { SetColor(MainColor, value); } }

		public void SetTextureScale(string name, Vector2 value) {
			string st = name + "_ST";
			Vector4 v = HasProperty(st) ? GetVector(st) : new Vector4(1f, 1f, 0f, 0f);
			SetVector(st, new Vector4(value.x, value.y, v.z, v.w));
		}
		public void SetBuffer(int nameID, ComputeBuffer value) { m_Properties[nameID] = value; }
		public void SetBuffer(string name, ComputeBuffer value) { m_Properties[Shader.PropertyToID(name)] = value; }

		// Drawing passes: nothing to draw here.
		public bool SetPass(int pass) { return true; }
	}

	[Flags]
	public enum MaterialGlobalIlluminationFlags {
		None = 0,
		RealtimeEmissive = 1,
		BakedEmissive = 2,
		EmissiveIsBlack = 4,
		AnyEmissive = 3
	}
}

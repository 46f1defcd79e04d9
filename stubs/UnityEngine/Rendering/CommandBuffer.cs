// Stand-in for the Unity engine: CommandBuffer and render target names (UnityEngine.Rendering); commands are counted,
// their global shader values take effect when the buffer is executed, and nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering {
	public enum CameraEvent {
		BeforeDepthTexture = 0,
		AfterDepthTexture = 1,
		BeforeForwardOpaque = 4,
		AfterForwardOpaque = 5,
		BeforeImageEffectsOpaque = 6,
		AfterImageEffectsOpaque = 7,
		BeforeSkybox = 8,
		AfterSkybox = 9,
		BeforeForwardAlpha = 10,
		AfterForwardAlpha = 11,
		BeforeImageEffects = 12,
		AfterImageEffects = 13,
		AfterEverything = 14
	}

	public enum BuiltinRenderTextureType {
		None = 0,
		CurrentActive = 1,
		CameraTarget = 2
	}

	public struct RenderTargetIdentifier : IEquatable<RenderTargetIdentifier> {
		readonly BuiltinRenderTextureType m_Type;
		readonly int m_NameID;
		readonly Texture m_Texture;

		public RenderTargetIdentifier(BuiltinRenderTextureType type) { m_Type = type; m_NameID = -1; m_Texture = null; }
		public RenderTargetIdentifier(int nameID) { m_Type = BuiltinRenderTextureType.None; m_NameID = nameID; m_Texture = null; }
		public RenderTargetIdentifier(Texture tex) { m_Type = BuiltinRenderTextureType.None; m_NameID = -1; m_Texture = tex; }

		public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }
		public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(nameID); }
		public static implicit operator RenderTargetIdentifier(Texture tex) { return new RenderTargetIdentifier(tex); }

		public bool Equals(RenderTargetIdentifier other) { return m_Type == other.m_Type && m_NameID == other.m_NameID && ReferenceEquals(m_Texture, other.m_Texture); }
		public override bool Equals(object obj) { return obj is RenderTargetIdentifier r && Equals(r); }
		public override int GetHashCode() { return HashCode.Combine(m_Type, m_NameID, m_Texture); }
	}

	public struct GlobalKeyword {
		public readonly string name;
		GlobalKeyword(string name) { this.name = name; }
		public static GlobalKeyword Create(string name) { return new GlobalKeyword(name); }
	}

	public class CommandBuffer : IDisposable {
		readonly List<Action> m_Commands = new List<Action>();

		public string name { get; set; } = "";

		// Runs the commands that have an effect outside drawing (global shader values).
		internal void Execute() {
			foreach (Action command in m_Commands) command();
		}

		public void Clear() { m_Commands.Clear(); }
		public void Dispose() { m_Commands.Clear(); }

		/// <summary>
		/// Commands recorded with this body still count toward the buffer's length, but running
		/// them has no effect.
		/// </summary>
		static void Nothing() { }

		/// <summary>
		/// Blits, temporary targets, clears, matrices, draws and profiler samples are all recorded
		/// as no-ops, so nothing on the GPU changes when the buffer runs.
		/// </summary>
		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { m_Commands.Add(Nothing); }
		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { m_Commands.Add(Nothing); }
		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, int width, int height) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc) { m_Commands.Add(Nothing); }
		public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc, FilterMode filter) { m_Commands.Add(Nothing); }
		public void ReleaseTemporaryRT(int nameID) { m_Commands.Add(Nothing); }
		public void SetRenderTarget(RenderTargetIdentifier rt) { m_Commands.Add(Nothing); }
		public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { m_Commands.Add(Nothing); }
		public void SetViewProjectionMatrices(Matrix4x4 view, Matrix4x4 proj) { m_Commands.Add(Nothing); }
		public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { m_Commands.Add(Nothing); }
		public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex) { m_Commands.Add(Nothing); }
		public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass) { m_Commands.Add(Nothing); }
		public void BeginSample(string name) { m_Commands.Add(Nothing); }
		public void EndSample(string name) { m_Commands.Add(Nothing); }

		public void SetGlobalFloat(int nameID, float value) { m_Commands.Add(() => Shader.SetGlobalFloat(nameID, value)); }
		public void SetGlobalFloat(string name, float value) { m_Commands.Add(() => Shader.SetGlobalFloat(name, value)); }
		public void SetGlobalVector(int nameID, Vector4 value) { m_Commands.Add(() => Shader.SetGlobalVector(nameID, value)); }
		public void SetGlobalVector(string name, Vector4 value) { m_Commands.Add(() => Shader.SetGlobalVector(name, value)); }
		public void SetGlobalColor(int nameID, Color value) { m_Commands.Add(() => Shader.SetGlobalColor(nameID, value)); }
		public void SetGlobalMatrix(int nameID, Matrix4x4 value) { m_Commands.Add(() => Shader.SetGlobalMatrix(nameID, value)); }
		/// <summary>
		/// This is also a no-op, unlike Unity, which binds the texture globally for shaders when
		/// the buffer executes.
		/// </summary>
		public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) { m_Commands.Add(Nothing); }
	}
}

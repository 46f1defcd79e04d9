// Stand-in for the Unity engine: Camera; it keeps its settings and does the projection maths, and renders nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine {
	public enum CameraClearFlags {
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	[Flags]
	public enum DepthTextureMode {
		None = 0,
		Depth = 1,
		DepthNormals = 2,
		MotionVectors = 4
	}

	public sealed class Camera : Behaviour {
		readonly List<KeyValuePair<CameraEvent, CommandBuffer>> m_CommandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();
		float[] m_LayerCullDistances = new float[32];

		static readonly List<WeakReference<Camera>> s_All = new List<WeakReference<Camera>>();

		Camera() { s_All.Add(new WeakReference<Camera>(this)); }

		// The first enabled camera tagged MainCamera.
		public static Camera main {
			get {
				s_All.RemoveAll(w => !w.TryGetTarget(out Camera c) || c.m_Destroyed);
				foreach (WeakReference<Camera> w in s_All) {
					Camera c;
					if (w.TryGetTarget(out c) && c.CompareTag("MainCamera") && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode { get; set; }
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float[] layerCullDistances {
			get { return (float[])m_LayerCullDistances.Clone(); }
			set { m_LayerCullDistances = (float[])value.Clone(); }
		}

		public int pixelWidth { get { return (int)(rect.width * (targetTexture != null ? targetTexture.width : Screen.width)); } }
		public int pixelHeight { get { return (int)(rect.height * (targetTexture != null ? targetTexture.height : Screen.height)); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		// View space looks down -z, as in the engine.
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; } }
		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
		public Matrix4x4 projectionMatrix {
			get {
				if (orthographic) {
					float h = orthographicSize, w = h * aspect;
					return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
				}
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
		}

		// x and y in 0..1 across the camera's view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 view = worldToCameraMatrix.MultiplyPoint(position);
			Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
			float w = clip.w == 0f ? 1f : clip.w;
			return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			// a point at distance z in front of the camera along the viewport ray
			Ray ray = ViewportPointToRay(position);
			if (orthographic) return ray.origin + transform.forward * position.z;
			float cos = Vector3.Dot(ray.direction, transform.forward);
			return ray.origin + ray.direction * (cos == 0f ? position.z : position.z / cos);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}

		Vector3 ScreenToViewport(Vector3 position) {
			return new Vector3(pixelWidth == 0 ? 0f : (position.x - rect.x * Screen.width) / pixelWidth,
				pixelHeight == 0 ? 0f : (position.y - rect.y * Screen.height) / pixelHeight, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewport(position)); }

		public Ray ViewportPointToRay(Vector3 position) {
			float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
			if (orthographic) {
				float h = orthographicSize, w = h * aspect;
				Vector3 origin = transform.TransformPoint(new Vector3(nx * w, ny * h, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			Vector3 dir = transform.rotation * new Vector3(nx * tan * aspect, ny * tan, 1f);
			return new Ray(transform.position, dir);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewport(position)); }

		public int commandBufferCount { get { return m_CommandBuffers.Count; } }
		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { m_CommandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer)); }
		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) {
			m_CommandBuffers.RemoveAll(p => p.Key == evt && p.Value == buffer);
		}

		/// <summary>
		/// The body is empty, so nothing is drawn and added command buffers never run, unlike
		/// Unity, which renders the camera's view on this call.
		/// </summary>
		public void Render() { }
	}
}

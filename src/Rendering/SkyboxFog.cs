/*
 * Runs as an image effect after opaque geometry and also works in edit mode. It copies the camera
 * image onto a full-screen quad through a material that also receives the reflection probe's
 * cubemap and, for each corner, a view ray reaching the far plane. On enable it requests a depth
 * texture from the camera.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel.Rendering
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(ReflectionProbe))]
	public class SkyboxFog : MonoBehaviour
	{
		[SerializeField]
		private Shader _shader = null;

		private Camera _camera = null;
		private Material _material = null;
		private ReflectionProbe _reflectionProbe = null;

		private static readonly int _mainTexPropertyId = Shader.PropertyToID("_MainTex");
		private static readonly int _skyCubemapPropertyId = Shader.PropertyToID("_SkyCubemap");

		protected void OnEnable()
		{
			_camera = GetComponent<Camera>();
			_camera.depthTextureMode |= DepthTextureMode.Depth;
			_reflectionProbe = GetComponent<ReflectionProbe>();
		}

		[ImageEffectOpaque]
		protected void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			if (_material == null)
			{
				_material = new Material(_shader);
				_material.hideFlags = HideFlags.DontSave;
			}

			_material.SetTexture(_skyCubemapPropertyId, _reflectionProbe.texture);

			var camera = GetComponent<Camera>();
			var camTransform = camera.transform;
			// This is the tangent of half the vertical field of view, so with 60 degrees it is
			// about 0.577, and the near plane's half height is the near distance times 0.577.
			var factor = Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad * .5f);
			var xNear = camTransform.right * camera.nearClipPlane * factor * camera.aspect;
			var yNear = camTransform.up * camera.nearClipPlane * factor;
			var farCenter = camTransform.forward * camera.nearClipPlane;
			var toTopLeft = farCenter - xNear + yNear;
			var toTopRight = farCenter + xNear + yNear;
			var toBottomRight = farCenter + xNear - yNear;
			var toBottomLeft = farCenter - xNear - yNear;

			// Scales the corner ray from the near plane out to the far plane: with near 1, far 100
			// and a corner length of 1.2, the rays get length 120.
			var fog = toTopLeft.magnitude * camera.farClipPlane / camera.nearClipPlane;

			RenderTexture.active = destination;
			_material.SetTexture(_mainTexPropertyId, source);
			_material.SetPass(0);

			GL.PushMatrix();
			GL.LoadOrtho();

			GL.Begin(GL.QUADS);
			// Texture set 0 carries the screen UV and set 1 carries the corner ray, in the same
			// corner order as the ortho vertices.
			GL.MultiTexCoord2(0, 0.0f, 0.0f);
			GL.MultiTexCoord(1, toBottomLeft.normalized * fog);
			GL.Vertex3(0.0f, 0.0f, 0.1f);

			GL.MultiTexCoord2(0, 1.0f, 0.0f);
			GL.MultiTexCoord(1, toBottomRight.normalized * fog);
			GL.Vertex3(1.0f, 0.0f, 0.1f);

			GL.MultiTexCoord2(0, 1.0f, 1.0f);
			GL.MultiTexCoord(1, toTopRight.normalized * fog);
			GL.Vertex3(1.0f, 1.0f, 0.1f);

			GL.MultiTexCoord2(0, 0.0f, 1.0f);
			GL.MultiTexCoord(1, toTopLeft.normalized * fog);
			GL.Vertex3(0.0f, 1.0f, 0.1f);

			GL.End();
			GL.PopMatrix();
		}
	}
}

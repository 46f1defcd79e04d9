using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel.Rendering
{
	/// <summary>
	/// A wrapper for Unity's command buffer.
	/// </summary>
	public class IconRendererCommandBuffer : CommandBuffer
	{
		/// <summary>
		/// Copies source texture into destination render target.
		/// </summary>
		/// <param name="src">
		/// Source texture.
		/// </param>
		/// <param name="dst">
		/// Destination render target.
		/// </param>
		/// <param name="rect">
		/// A rectangle in viewport space where the source texture should be blit.
		/// </param>
		public void Blit(RenderTargetIdentifier src, RenderTargetIdentifier dst, Rect rect)
		{
			BlitInternal(src, dst, rect, false);
		}

		/// <summary>
		/// Copies source texture into destination render target applying color correction.
		/// </summary>
		/// <param name="src">
		/// Source texture.
		/// </param>
		/// <param name="dst">
		/// Destination render target.
		/// </param>
		/// <param name="rect">
		/// A rectangle in viewport space where the source texture should be blit.
		/// </param>
		public void BlitColorCorrected(RenderTargetIdentifier src, RenderTargetIdentifier dst, Rect rect)
		{
			BlitInternal(src, dst, rect, true);
		}

		/// <summary>
		/// Copies source texture into destination render target applying color correction.
		/// </summary>
		/// <param name="src">
		/// Source texture.
		/// </param>
		/// <param name="dst">
		/// Destination render target.
		/// </param>
		/// <param name="scale">
		/// Scale of the source texture as portion of the viewport.
		/// </param>
		/// <param name="offset">
		/// Offset of the source texture as portion of the viewport.
		/// </param>
		public void BlitColorCorrected(RenderTargetIdentifier src, RenderTargetIdentifier dst, Vector2 scale, Vector2 offset)
		{
			// Turns scale and offset into the rect form. Scale (0.5, 0.5) with offset (0.25, 0.25)
			// gives rect (-0.25, -0.25, 2, 2).
			BlitColorCorrected(src, dst, new Rect(-offset.x, -offset.y, 1 / scale.x, 1 / scale.y));
		}

		/// <summary>
		/// Sets up all variables needed to draw variable that are updated very rarely.<para/>
		/// Should be called only once before any draw call.
		/// </summary>
		public void SetEssentials(Matrix4x4 view, Matrix4x4 projection, Vector3 cameraPosition)
		{
			// Negates the projection's third column, flipping the sign of view-space z before it
			// reaches clip space. Removing it reverses the depth direction.
			projection.SetColumn(2, -1 * projection.GetColumn(2));
			SetViewProjectionMatrices(view, projection);

			SetGlobalMatrix(_viewProjectionID, projection * view);
			SetGlobalVector(_worldSpaceCameraPosID, cameraPosition);
			// The alpha channel carries the day light intensity rather than opacity.
			SetGlobalColor(_lightColorID, Color.white.WithAlpha(LightingManager.LightingSettings.Day.Intensity));
			SetGlobalColor(_ambientColorID, LightingManager.LightingSettings.Day.AmbientLightColor);

			// Falls back to the first predefined company color when no CompanyManager exists.
			SetGlobalColor(_companyColorID, Manager<CompanyManager>.Current?.CurrentCompany.Color ?? Helper.PredefinedCompanyColors[0]);
		}

		/// <summary>
		/// Sets up all variables needed to draw a single renderer (mesh).<para/>
		/// Should be called once before every renderer that's being drawn.
		/// </summary>
		public void SetModel(Matrix4x4 model)
		{
			SetGlobalMatrix(_object2WorldID, model);
			// The inverse is recomputed for every model, so this is the per-renderer cost.
			SetGlobalMatrix(_world2ObjectID, model.inverse);
		}

		/// <summary>
		/// Sets the render target and immediately clears the surface
		/// after it has been made the current active render target.
		/// </summary>
		/// <param name="target">
		/// The render target to set.
		/// </param>
		/// <param name="clearColor">
		/// If clearing color, specify color. If concerned with clearing depth only, pass <c>null</c>.
		/// </param>
		/// <param name="clearDepth">
		/// If specified, clears the depth in addition to the color.
		/// </param>
		public void SetRenderTargetAndClear(RenderTargetIdentifier target, Color? clearColor, bool clearDepth = true)
		{
			SetRenderTarget(target);
			// With a null clearColor, color is left untouched and Color.clear is only a
			// placeholder argument.
			ClearRenderTarget(clearDepth, clearColor.HasValue, clearColor ?? Color.clear);
		}

		private void BlitInternal(RenderTargetIdentifier src, RenderTargetIdentifier dst, Rect rect, bool applyColorCorrection)
		{
			var material = BlitMaterialCache.Current.Get(applyColorCorrection);

			// base.Blit takes only a material, so the rect reaches the shader through the global
			// _Rect set just before it.
			SetGlobalVector(_rectID, Helper.ToVector4(rect));

			base.Blit(src, dst, material);
		}

		/// <summary>
		/// Property IDs are resolved once per type instead of on every command.
		/// </summary>
		private static readonly int _ambientColorID = Shader.PropertyToID("_AmbientColor");
		private static readonly int _companyColorID = Shader.PropertyToID("_CompanyColor");
		private static readonly int _lightColorID = Shader.PropertyToID("_LightColor");
		private static readonly int _object2WorldID = Shader.PropertyToID("_Object2World");
		private static readonly int _rectID = Shader.PropertyToID("_Rect");
		private static readonly int _viewProjectionID = Shader.PropertyToID("_ViewProjection");
		private static readonly int _world2ObjectID = Shader.PropertyToID("_World2Object");
		private static readonly int _worldSpaceCameraPosID = Shader.PropertyToID("_WorldSpaceCameraPos");
	}
}

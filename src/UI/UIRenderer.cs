/*
 * Draws this object's UI frames through the canvas's own camera. When UI blur is on in settings,
 * it also attaches a command buffer to that camera which copies the active image, downsamples it
 * and blurs it into the global texture _GrabBlurTexture. Each Render call first rebuilds the
 * buffer and material if the serialized blur settings changed, then renders the qualifying child
 * frames in batches. A batch is drawn by moving its canvases to layer 29, rendering the camera
 * once, and moving them back to layer 5. Awake caches the camera, so it must run before Render.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Cameras;

namespace QuateRel.UI
{
	public class UIRenderer : MonoBehaviour
	{
		/// <summary>
		/// The _Temp1 and _Temp2 targets are ping-ponged between blur passes.
		/// </summary>
		private static readonly int _blurredImage2PropertyId = Shader.PropertyToID("_Temp2");

		private static readonly int _blurredImagePropertyId = Shader.PropertyToID("_Temp1");

		private static readonly int _grabBlurTexturePropertyId = Shader.PropertyToID("_GrabBlurTexture");

		private static readonly int _iterationPropertyId = Shader.PropertyToID("iteration");

		private static readonly int _offsetsPropertyId = Shader.PropertyToID("offsets");

		private static readonly int _screenCopyImagePropertyId = Shader.PropertyToID("_ScreenCopyTexture");

		private readonly List<Frame> _batch = new List<Frame>();

		private readonly List<Canvas> _canvases = new List<Canvas>();

		private readonly List<Canvas> _canvases2 = new List<Canvas>();

		[SerializeField] private BlurKind _blurKind = BlurKind.Separable;

		[SerializeField, Range(1, 32)] private int _downscale = 4;

		/// <summary>
		/// Set by a BreakAfter frame and consumed by the next qualifying frame. It is a field, so
		/// it carries over into the next Render call.
		/// </summary>
		private bool _breakAfterPending;

		private CommandBuffer _buffer;

		private Camera _camera;

		/// <summary>
		/// These hold the settings the buffer was last built with. They start as None, 0 and 0, so
		/// the serialized defaults (Separable, 4, 5) force a rebuild on the first Render.
		/// </summary>
		private BlurKind _currentBlurKind;

		private int _currentDownscale;

		private int _currentSeparableBlurAmount;

		private Material _material;

		[SerializeField, Range(1, 30)] private int _separableBlurAmount = 5;

		public static UIRenderer Current { get; private set; }

		public void Render(RenderTexture rt = null)
		{
			if (IsDirty())
			{
				RecreateBuffer();
			}

			// A null target renders to the screen, so the camera is reset after the frames are
			// drawn.
			_camera.targetTexture = rt;
			RenderFrames();
			_camera.targetTexture = null;
		}

		protected void Awake()
		{
			_camera = GetComponent<Canvas>().worldCamera;
			Current = this;
			Manager<Settings>.Current.UIBlur.Subscribe(
				value =>
				{
					// Unity's destroyed-object check keeps the callback from touching the camera
					// once this component is gone.
					if (this)
					{
						AddOrRemoveCommandBuffer(value);
					}
				},
				false);
		}

		protected void OnDestroy()
		{
			Current = null;
		}

		protected void Start()
		{
			((Component)CameraController.Current ?? Camera.main).gameObject.AddComponent<RenderUIBehaviour>();
		}

		private void AddCommandBuffer()
		{
			// The buffer is added only when the camera holds no command buffers, so enabling the
			// setting repeatedly never attaches it twice.
			if (_camera.commandBufferCount == 0)
			{
				_camera.AddCommandBuffer(CameraEvent.BeforeForwardOpaque, _buffer);
			}
		}

		private void AddOrRemoveCommandBuffer(bool value)
		{
			if (value)
			{
				AddCommandBuffer();
			}
			else
			{
				RemoveCommandBuffer();
			}
		}

		private int Blur(int blurredID, int blurredID2)
		{
			switch (_currentBlurKind)
			{
				case BlurKind.Separable:
				// Separable ends in the first target and Kawase in the second. None returns the
				// downscaled copy unblurred.
				return DoSeparableBlur(blurredID, blurredID2);
				case BlurKind.Kawase:
				return DoKawaseBlur(blurredID, blurredID2);
				default:
				return blurredID;
			}
		}

		private int DoKawaseBlur(int blurredID, int blurredID2)
		{
			_buffer.BeginSample("Do Kawase");
			// Five blits alternate between the targets with iteration values 0, 1, 2, 2, 3. An odd
			// pass count leaves the result in blurredID2.
			_buffer.SetGlobalFloat(_iterationPropertyId, 0);
			_buffer.Blit(blurredID, blurredID2, _material);
			_buffer.SetGlobalFloat(_iterationPropertyId, 1);
			_buffer.Blit(blurredID2, blurredID, _material);
			_buffer.SetGlobalFloat(_iterationPropertyId, 2);
			_buffer.Blit(blurredID, blurredID2, _material);
			_buffer.SetGlobalFloat(_iterationPropertyId, 2);
			_buffer.Blit(blurredID2, blurredID, _material);
			_buffer.SetGlobalFloat(_iterationPropertyId, 3);
			_buffer.Blit(blurredID, blurredID2, _material);
			_buffer.EndSample("Do Kawase");
			return blurredID2;
		}

		private int DoSeparableBlur(int blurredID, int blurredID2)
		{
			_buffer.BeginSample("Do Separable Blur");
			float offset = _separableBlurAmount;
			// Offsets are in UV units: an amount of 5 on a 1920-pixel-wide screen gives about
			// 0.0026. The values are recorded when the buffer is built, so a later screen size
			// change keeps the old offsets until the next rebuild.
			_buffer.SetGlobalVector(_offsetsPropertyId, new Vector4(offset / Screen.width, 0, 0, 0));
			_buffer.Blit(blurredID, blurredID2, _material);
			_buffer.SetGlobalVector(_offsetsPropertyId, new Vector4(0, offset / Screen.height, 0, 0));
			_buffer.Blit(blurredID2, blurredID, _material);
			_buffer.SetGlobalVector(_offsetsPropertyId, new Vector4(offset * 2 / Screen.width, 0, 0, 0));
			_buffer.Blit(blurredID, blurredID2, _material);
			_buffer.SetGlobalVector(_offsetsPropertyId, new Vector4(0, offset * 2 / Screen.height, 0, 0));
			_buffer.Blit(blurredID2, blurredID, _material);
			_buffer.EndSample("Do Separable Blur");
			return blurredID;
		}

		private Shader GetShader()
		{
			switch (_currentBlurKind)
			{
				case BlurKind.Separable:
				return R.Shaders.SeparableBlur;
				case BlurKind.Kawase:
				return R.Shaders.KawaseBlur;
				default:
				return null;
			}
		}

		private bool IsDirty()
		{
			// The current values are updated on a mismatch, so each change triggers exactly one
			// rebuild.
			if (_currentBlurKind != _blurKind
				|| _currentSeparableBlurAmount != _separableBlurAmount
				|| _currentDownscale != _downscale)
			{
				_currentBlurKind = _blurKind;
				_currentSeparableBlurAmount = _separableBlurAmount;
				_currentDownscale = _downscale;
				return true;
			}

			return false;
		}

		private void RecreateBuffer()
		{
			if (_buffer != null)
			{
				RemoveCommandBuffer();
				_buffer.Dispose();
				_buffer = null;
			}

			if (_material)
			{
				DestroyImmediate(_material);
			}

			// For None no material is made, and Blur never uses one.
			if (_currentBlurKind != BlurKind.None)
			{
				_material = new Material(GetShader())
				{
					hideFlags = HideFlags.HideAndDontSave
				};
			}

			_buffer = new CommandBuffer
			{
				name = "UIRenderer"
			};

			// Width -1 means the camera's pixel size. The downscaled targets use
			// -_currentDownscale, so 4 on 1920x1080 gives 480x270.
			_buffer.GetTemporaryRT(_screenCopyImagePropertyId, -1, -1, 0, FilterMode.Bilinear);
			_buffer.Blit(BuiltinRenderTextureType.CurrentActive, _screenCopyImagePropertyId);

			// Blur
			_buffer.GetTemporaryRT(_blurredImagePropertyId, -_currentDownscale, -_currentDownscale, 0, FilterMode.Bilinear);
			_buffer.GetTemporaryRT(_blurredImage2PropertyId, -_currentDownscale, -_currentDownscale, 0, FilterMode.Bilinear);

			_buffer.Blit(_screenCopyImagePropertyId, _blurredImagePropertyId);
			_buffer.SetGlobalTexture(_grabBlurTexturePropertyId, Blur(_blurredImagePropertyId, _blurredImage2PropertyId));

			// The rebuilt buffer is attached only if blur is enabled; otherwise the subscription
			// attaches it later.
			if (Manager<Settings>.Current.UIBlur)
			{
				AddCommandBuffer();
			}
		}

		private void RemoveCommandBuffer()
		{
			if (_camera.commandBufferCount != 0)
			{
				_camera.RemoveCommandBuffer(CameraEvent.BeforeForwardOpaque, _buffer);
			}
		}

		private void RenderBatch()
		{
			if (_batch.Count == 0)
			{
				return;
			}

			foreach (var frame in _batch)
			{
				// This call refills _canvases for each frame, so the results are gathered into
				// _canvases2.
				frame.GetComponentsInChildren(_canvases);
				_canvases2.AddRange(_canvases);
			}

			foreach (var canvas in _canvases2)
			{
				canvas.gameObject.layer = 29;
			}

			_camera.Render();

			foreach (var canvas in _canvases2)
			{
				canvas.gameObject.layer = 5;
			}

			_batch.Clear();
			_canvases2.Clear();
		}

		private void RenderFrames()
		{
			// An empty mask means no frame can qualify, so no camera render happens.
			if (UIManager.Current.LayerMask == 0)
			{
				return;
			}

			var batching = Manager<Settings>.Current.UIBatching;

			for (int i = 0; i < transform.childCount; i++)
			{
				var go = transform.GetChild(i).gameObject;

				if (!go.activeSelf || !go.TryGetComponent(out Frame frame) || !UIManager.Current.CheckLayerMask(frame.UILayer))
				{
					continue;
				}

				if (batching == FrameBatchingStrategy.NeverBreak)
				{
					_batch.Add(frame);
					continue;
				}

				// Example: frames A, B (BreakAfter), C give one render for A and B, then one for
				// C.
				if (batching == FrameBatchingStrategy.AlwaysBreak
					|| frame.BreakBatch == BatchBreakBehavior.BreakBefore
					|| _breakAfterPending)
				{
					_breakAfterPending = false;
					RenderBatch();
				}

				_batch.Add(frame);

				if (frame.BreakBatch == BatchBreakBehavior.BreakAfter)
				{
					_breakAfterPending = true;
				}
			}

			if (_batch.Count > 0)
			{
				RenderBatch();
			}
		}

		public enum BlurKind
		{
			None,

			Separable,

			Kawase
		}
	}
}

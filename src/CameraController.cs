/*
 * Drives the game camera. Each frame it forwards Update and LateUpdate to the current ICameraView,
 * positions an optional separate audio listener, eases vignetting, applies the view's tilt-shift,
 * adds shake and publishes the camera position to shaders. Reduced-resolution rendering works by
 * shrinking the viewport rect in OnPreRender and restoring it in OnRenderImage, so the two
 * callbacks act as a pair. Screen, viewport and ray queries are intersected with a horizontal
 * plane. A static Current refers to the live instance from Awake until OnDestroy.
 */
using System;
using System.Collections.Generic;
using Kino;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using QuateRel.Rendering;

namespace QuateRel
{
    [RequireComponent(typeof(Camera))]
    public class CameraController : MonoBehaviour
    {
        protected void Awake()
        {
            Current = this;

            Camera = GetComponent<Camera>();
            _tilfShiftEffect = GetComponent<TiltShift>();

            _aoEffect = GetComponent<Obscurance>();

            _vignetting = GetComponent<VignetteAndChromaticAberration>();
            // Captured once so UpdateVignetting can ease back to it whenever no override is set.
            _defaultVignettingIntensity = _vignetting.intensity;

            _skyboxFog = GetComponent<SkyboxFog>();

            var layerCullDistances = Camera.layerCullDistances;
            // Objects on layer 12 are culled beyond 100 units; the array is written back because
            // edits to the returned array alone are not applied.
            layerCullDistances[12] = 100.0f;
            Camera.layerCullDistances = layerCullDistances;
        }

        protected void LateUpdate()
        {
            // The view's late update runs first, so the listener position, effects and shake below
            // use this frame's view state.
            View?.OnLateUpdate();

            if (_audioListener != null)
            {
                // Follows the view's listener position, or the camera itself when there is no
                // view.
                _audioListener.transform.SetPositionAndRotation(View?.AudioListenerPosition ?? transform.position,
                    transform.rotation);
            }

            UpdateEffects();
            ApplyShake();

            // Set after ApplyShake, so shaders see the shaken position.
            Shader.SetGlobalVector(_cameraPositionPropertyId, transform.position);

            if (DebugSettings.Coordinates)
            {
                GUIHelper.Draw(() => { GUILayout.TextArea($"Camera position: {transform.position}"); });
            }
        }

        protected void OnApplicationFocus(bool focus)
        {
            ApplicationFocused = focus;
        }

        protected void OnDestroy()
        {
            Current = null;
        }

        protected void OnPreRender()
        {
            // Example: with RenderQuality 0.5 and a full rect (0,0,1,1), the camera renders into
            // (0,0,0.5,0.5), a quarter of the pixels.
            _originalRect = Camera.rect;

            if (!IgnoreRenderQuality)
            {
                _scaledRect.Set(_originalRect.x, _originalRect.y, _originalRect.width * Manager<Settings>.Current.RenderQuality,
                    _originalRect.height * Manager<Settings>.Current.RenderQuality);
                Camera.rect = _scaledRect;
            }
        }

        protected void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            // Restoring here is required: otherwise the next OnPreRender would read the already
            // scaled rect and shrink it again every frame.
            Camera.rect = _originalRect;
            Graphics.Blit(src, dest);
        }

        protected void Start()
        {
            SubscribeToSettings();
        }

        protected void Update()
        {
            View?.OnUpdate();
        }

        /// <summary>
        /// The plane faces up through planeOrigin. Rays parallel to it or pointing away miss, and
        /// hits beyond maxDistance count as misses. Example: a ray from (0,10,0) straight down hits
        /// (0,0,0) at distance 10, but returns false when maxDistance is 5. On a miss, planePoint
        /// is default.
        /// </summary>
        public bool RayToPlanePoint(Ray ray, out Vector3 planePoint, float maxDistance, Vector3 planeOrigin = default)
        {
            var plane = new Plane(Vector3.up, planeOrigin);
            var intersects = plane.Raycast(ray, out var enter);
            if (enter > maxDistance)
            {
                intersects = false;
            }
            planePoint = !intersects ? default : ray.GetPoint(enter);

            return intersects;
        }

        /// <summary>
        /// Hits are limited to 1000 units; the viewport variant below is unlimited by default.
        /// </summary>
        public bool ScreenPointToPlanePoint(Vector3 screenPoint, out Vector3 planePoint, Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.ScreenPointToRay(screenPoint), out planePoint, 1000f, planeOrigin);
        }

        public bool ScreenPointToPlanePoint(Vector3 screenPoint, out Vector3 planePoint, float maxDistance,
            Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.ScreenPointToRay(screenPoint), out planePoint, maxDistance, planeOrigin);
        }

        public void Shake(Vector3 position, int power, float duration)
        {
            // Unscaled time lets shakes play out regardless of Time.timeScale.
            _shakeSources.Add(new ShakeSource
            {
                Position = position,
                Power = power,
                StartTime = Time.unscaledTime,
                Duration = duration
            });
        }

        public void SwitchToDynamicListener()
        {
            // Each call creates another listener object, which LateUpdate then moves every frame.
            GetComponent<AudioListener>().enabled = false;

            var audioListener = new GameObject("AudioListener");
            _audioListener = audioListener.AddComponent<AudioListener>();
        }

        public void ToggleOrthographic(bool orthographic)
        {
            if (Camera.orthographic == orthographic) return;

            Camera.orthographic = orthographic;
        }

        /// <summary>
        /// Leaves the current view unchanged when no default has been assigned.
        /// </summary>
        public void TryRestoreDefaultView()
        {
            if (DefaultView != null)
            {
                View = DefaultView;
            }
        }
        
        public bool ViewportPointToPlanePoint(Vector3 viewportPoint, out Vector3 planePoint,
            float maxDistance = float.PositiveInfinity, Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.ViewportPointToRay(viewportPoint), out planePoint, maxDistance, planeOrigin);
        }

        /// <summary>
        /// Uses the strongest live source rather than summing them. Example: Power 10 at distance
        /// 0, halfway through its duration, gives 0.5 * 0.5 * 0.5 = 0.125.
        /// </summary>
        private void ApplyShake()
        {
            var shake = 0.0f;

            foreach (var shakeSource in _shakeSources)
            {
                // Expired sources are collected and removed after the loop, because the list
                // cannot change while foreach enumerates it.
                if (shakeSource.StartTime + shakeSource.Duration < Time.unscaledTime)
                {
                    _deadShakeSources.Add(shakeSource);
                    continue;
                }

                // Squared distance, so the strength falls with distance from full Power * 0.05 at
                // the source to zero at 30 squared units (about 5.5 units) and beyond.
                var distance = (transform.position - shakeSource.Position).sqrMagnitude;
                // Falls linearly from 1 to 0 over the duration and is squared below, so the shake
                // fades quadratically.
                var amount = 1.0f - (Time.unscaledTime - shakeSource.StartTime) / shakeSource.Duration;
                var ss = Mathf.Lerp(shakeSource.Power * 0.05f, 0.0f, distance / 30) * amount * amount;
                shake = Mathf.Max(shake, ss);
            }

            foreach (var deadShakeSource in _deadShakeSources)
            {
                // Remove matches a struct by its field values.
                _shakeSources.Remove(deadShakeSource);
            }

            _deadShakeSources.Clear();

            // A random offset inside the unit circle: x is applied along the camera's up axis and
            // y along its right axis.
            var direction = UnityEngine.Random.insideUnitCircle;

            Camera.transform.position += direction.x * shake * transform.up;
            Camera.transform.position += direction.y * shake * transform.right;
        }

        private void SubscribeToSettings()
        {
            // The AO and vignetting handlers check for a missing component; the clouds handler
            // does not.
            Manager<Settings>.Current.AO.Subscribe(value =>
            {
                if (_aoEffect != null)
                {
                    _aoEffect.enabled = value;
                }
            }, true);

            Manager<Settings>.Current.Clouds.Subscribe(value => { LazyManager<Clouds>.Current.Enabled = value; },
                true);

            Manager<Settings>.Current.CameraEffects.Subscribe(value =>
            {
                if (_vignetting != null)
                {
                    _vignetting.enabled = value;
                }
            }, true);
        }

        private void UpdateEffects()
        {
            UpdateVignetting();
            UpdateTiltShift();
        }

        private void UpdateTiltShift()
        {
            // Without a view, the default settings apply, and the effect is switched off whenever
            // the blur area is not positive.
            var settings = View?.TiltShiftSettings ?? TiltShiftSettings.Default;
            _tilfShiftEffect.blurArea = settings.BlurArea;
            _tilfShiftEffect.maxBlurSize = settings.MaxBlurSize;
            _tilfShiftEffect.enabled = _tilfShiftEffect.blurArea > 0;
        }

        private void UpdateVignetting()
        {
            var value = VignettingIntensityOverride ?? _defaultVignettingIntensity;
            // Each frame moves 10% of the remaining gap, for example 0 toward 1 gives 0.1, 0.19,
            // 0.271; the rate therefore depends on frame rate.
            _vignetting.intensity = Mathf.Lerp(_vignetting.intensity, value, 0.1f);
        }

        public bool ApplicationFocused { get; private set; } = true;
        public static CameraController Current { get; private set; }

        public Vector3 AudioListenerPosition =>
            _audioListener != null ? _audioListener.transform.position : transform.position;

        public Camera Camera { get; private set; }

        public ICameraView DefaultView { get; set; }

        public bool Fog
        {
            set => _skyboxFog.enabled = value;
        }

        public bool IgnoreRenderQuality { get; set; }
        public bool IsOrthographic => Camera.orthographic;
        public PerlinNoise FloatNoise { get; set; } = new PerlinNoise {Scale = 2.0f, OutputRange = new Vector2(-1, 1)};
        
        /// <summary>
        /// The old view is disabled before the new one is enabled, and assigning the same view
        /// disables and then re-enables it.
        /// </summary>
        public ICameraView View
        {
            get => _view;
            set
            {
                _view?.OnDisable();
                _view = value;
                _view?.OnEnable(this);
            }
        }

        public bool Vignetting
        {
            set => _vignetting.enabled = value;
        }

        public float? VignettingIntensityOverride { get; set; }
        private Obscurance _aoEffect;
        private AudioListener _audioListener;
        private float _defaultVignettingIntensity;
        private readonly List<ShakeSource> _deadShakeSources = new List<ShakeSource>();
        private Rect _originalRect;
        private Rect _scaledRect;
        private readonly List<ShakeSource> _shakeSources = new List<ShakeSource>();
        private SkyboxFog _skyboxFog;
        private TiltShift _tilfShiftEffect;
        private ICameraView _view;
        private VignetteAndChromaticAberration _vignetting;
        private static readonly int _cameraPositionPropertyId = Shader.PropertyToID("_CameraPosition");
        /// <summary>
        /// Power is stored as a float even though Shake takes an int.
        /// </summary>
        private struct ShakeSource
        {
            public float Duration;
            public Vector3 Position;
            public float Power;
            public float StartTime;
        }
    }
}

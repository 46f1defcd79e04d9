/*
 * Blends a light, the ambient colour, shadow strength and a gradient skybox between the Day and
 * Night settings using a darkness value from 0 to 1, which is stored in a global shader float.
 * Every update computes a target darkness from the scene and the day/night preference, and does
 * work only when that value changes. When the change crosses the 0.5 threshold, TimeOfDayChanged
 * fires and every building is notified. Icon rendering is bracketed by OnBeforeIconRender, which
 * saves the darkness and forces full day, and OnAfterIconRender, which restores it; the two must
 * be called as a pair, in that order.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Rendering;
using QuateRel.SceneControl;

namespace QuateRel
{
    public class LightingManager : Manager<LightingManager>
    {
        private static readonly int _lightingManagerDarknessPropertyId = Shader.PropertyToID("_LightingManagerDarkness");

        private Light _light;

        /// <summary>
        /// Holds the darkness saved by OnBeforeIconRender until OnAfterIconRender restores it.
        /// </summary>
        private float _restoreDarkness;

        public event Action<TimeOfDay> TimeOfDayChanged;

        public float Darkness
        {
            // The value is read back from the global shader float, so any other code that writes
            // this property also changes Darkness and TimeOfDay.
            get => Shader.GetGlobalFloat(_lightingManagerDarknessPropertyId);
            private set => Shader.SetGlobalFloat(_lightingManagerDarknessPropertyId, value);
        }

        public Light Light => _light;

        /// <summary>
        /// The threshold is 0.5, and exactly 0.5 counts as Night.
        /// </summary>
        public TimeOfDay TimeOfDay => Darkness < 0.5 ? TimeOfDay.Day : TimeOfDay.Night;

        internal void OnAfterIconRender()
        {
            ApplyLightingSettings(_restoreDarkness, false);
        }

        internal void OnBeforeIconRender()
        {
            _restoreDarkness = Darkness;

            // Passing false leaves the skybox and reflection probe untouched while icons are
            // rendered; only the light, ambient colour and shadow strength are changed.
            ApplyLightingSettings(0f, false);
        }

        protected override void OnInitialize()
        {
            _light = GameObject.Instantiate(R.Prefabs.Light);
            // A new material instance is created, so LerpSkybox writes into it rather than into
            // the shader's shared defaults.
            RenderSettings.skybox = new Material(R.Shaders.GradientSkyboxShader);

            // Starts at full day, with the skybox blended as well.
            ApplyLightingSettings(0f, true);

            Manager<Settings>.Current.Shadows.Subscribe(value =>
            {
                _light.shadows = value
                    ? LightShadows.Soft
                    : LightShadows.None;
            }, true);
        }

        protected override void OnUpdate()
        {
            var darkness = EvaluateDarkness();
            // This is an exact float comparison. When the preference is fixed at Day or Night the
            // value is constant, so nothing is applied each frame.
            if (Darkness == darkness)
            {
                return;
            }

            // TimeOfDay is derived from Darkness, so it must be captured before
            // ApplyLightingSettings overwrites that value.
            var prevTimeOfDay = TimeOfDay;

            ApplyLightingSettings(darkness, true);

            if (prevTimeOfDay != TimeOfDay)
            {
                OnTimeOfDayChanged();
            }
        }

        private static float EvaluateDarkness()
        {
            // Every scene other than the game scene is always fully lit.
            if (SceneController.Current is not GameController)
            {
                return 0;
            }

            switch (Manager<Settings>.Current.DayNightCycle.Value)
            {
                case DayNightCyclePreference.Auto:
                    // In Auto mode the darkness comes from a curve evaluated at the current world
                    // time.
                    return R.Game.TimeToDarknessAnimationCurve.Value.Evaluate(LazyManager<TimeManager>.Current.WorldTime);

                case DayNightCyclePreference.Day:
                    return 0;

                case DayNightCyclePreference.Night:
                    return 1;

                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private void ApplyLightingSettings(float darkness, bool lerpSkybox)
        {
            var day = LightingSettings.Day;
            var night = LightingSettings.Night;

            // Darkness is written first because it also drives TimeOfDay.
            Darkness = darkness;

            // Worked example at darkness 0.5: intensity stays at 0.37 because both settings use
            // 0.37, and shadow strength becomes 0.5 + (0.05 − 0.5) × 0.5 = 0.275.
            _light.intensity = Mathf.Lerp(day.Intensity, night.Intensity, darkness);
            RenderSettings.ambientLight = Color.Lerp(day.AmbientLightColor, night.AmbientLightColor, darkness);
            _light.shadowStrength = Mathf.Lerp(day.ShadowStrength, night.ShadowStrength, darkness);

            if (lerpSkybox)
            {
                GradientSkyboxHelper.LerpSkybox(RenderSettings.skybox, day.Skybox, night.Skybox, darkness);

                // The camera's reflection probe is re-rendered so reflections match the new
                // skybox. This happens only when the skybox was blended.
                CameraController.Current.Camera.GetComponent<ReflectionProbe>().RenderProbe();
            }
        }

        private void OnTimeOfDayChanged()
        {
            TimeOfDayChanged?.Invoke(TimeOfDay);

            // Buildings are notified after the event's subscribers.
            var buildings = LazyManager<BuildingManager>.Current.GetAll();
            for (var i = 0; i < buildings.Count; i++)
            {
                buildings[i].OnTimeOfDayChanged();
            }
        }

        public struct LightingSettings
        {
            /// <summary>
            /// The ambient colour and shadow strength here match LegacyLightingManager's Day mode.
            /// The skyboxes are read from R.Game when the struct's statics are first initialized.
            /// </summary>
            public static readonly LightingSettings Day = new LightingSettings
            {
                Intensity = 0.37f,
                AmbientLightColor = new Color(0.82f, 0.82f, 0.82f),
                ShadowStrength = 0.5f,
                Skybox = R.Game.DaySkybox
            };

            public static readonly LightingSettings Night = new LightingSettings
            {
                Intensity = 0.37f,
                AmbientLightColor = new Color32(63, 84, 123, 255),
                ShadowStrength = 0.05f,
                Skybox = R.Game.NightSkybox
            };

            public Color AmbientLightColor;

            public float Intensity;

            public float ShadowStrength;

            public Material Skybox;
        }
    }
}

/*
 * Switches scene lighting between three fixed modes (Day, Night and Unlit) by setting the main
 * camera's clear mode and colour, the ambient light, a global darkness shader float and the
 * light's shadow settings. The object registers itself as Current in Awake. Initialize must then
 * run before Mode is used, because it fetches the Light, applies Day directly and maps the Shadows
 * setting onto the light. Changing Mode to a different value reapplies everything and notifies
 * OnLightingModeChanged.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel
{
    public class LegacyLightingManager : MonoBehaviour
    {
        /// <summary>
        /// This is the same global shader property that LightingManager reads and writes, so both
        /// classes affect one shared value.
        /// </summary>
        private static readonly int _lightingManagerDarknessPropertyId = Shader.PropertyToID("_LightingManagerDarkness");

        private LegacyLightingMode _lightingVariant;

        public static LegacyLightingManager Current { get; private set; }

        /// <summary>
        /// Null by default, so Day clears the camera to the skybox. The Night and Unlit colours
        /// default to solid colours.
        /// </summary>
        public Color? DaySkyColor { get; set; }

        public Light Light { get; private set; }

        public LegacyLightingMode Mode
        {
            get => _lightingVariant;
            set
            {
                // Assigning the current mode again does nothing. Initialize calls SetLightingMode
                // directly, so Day is applied even when the field already holds Day.
                if (value != _lightingVariant)
                {
                    SetLightingMode(value);
                }
            }
        }

        public Color? NighSkyColor { get; set; } = new Color(0f, 0f, 0f);

        public Action<LegacyLightingMode> OnLightingModeChanged { get; set; }

        public Color? UnlitSkyColor { get; set; } = (Color)ColorHelper.FromHexString("00caff");

        public void Initialize()
        {
            Light = GetComponent<Light>();

            SetLightingMode(LegacyLightingMode.Day);

            Manager<Settings>.Current.Shadows.Subscribe(value =>
            {
                // Maps the boolean Shadows setting to soft shadows or no shadows on the light.
                Light.shadows = value
                    ? LightShadows.Soft
                    : LightShadows.None;
            }, true);
        }

        protected void Awake()
        {
            Current = this;
        }

        private static void SetSkyColor(Camera camera, Color? color)
        {
            // A colour gives a solid-colour background. Null falls back to the skybox.
            if (color.HasValue)
            {
                camera.clearFlags = CameraClearFlags.SolidColor;
                camera.backgroundColor = color.Value;
            }
            else
            {
                camera.clearFlags = CameraClearFlags.Skybox;
            }
        }

        private void SetLightingMode(LegacyLightingMode mode)
        {
            var camera = Camera.main;

            switch (mode)
            {
                case LegacyLightingMode.Day:
                    Light.enabled = true;
                    SetSkyColor(camera, DaySkyColor);
                    RenderSettings.ambientLight = new Color(0.82f, 0.82f, 0.82f);
                    Shader.SetGlobalFloat(_lightingManagerDarknessPropertyId, 0f);
                    Light.shadowStrength = 0.5f;
                    break;

                case LegacyLightingMode.Night:
                    Light.enabled = true;
                    SetSkyColor(camera, NighSkyColor);
                    // Night also sets the darkness float to 1 and nearly removes shadows (strength
                    // 0.05, down from 0.5 in Day).
                    RenderSettings.ambientLight = ColorHelper.FromHexString("242842");
                    Shader.SetGlobalFloat(_lightingManagerDarknessPropertyId, 1f);
                    Light.shadowStrength = 0.05f;
                    break;

                case LegacyLightingMode.Unlit:
                    // Unlit switches the light off and leaves shadowStrength unchanged. Its
                    // ambient value of 1.2 is above 1, which brightens surfaces lit only by
                    // ambient light.
                    Light.enabled = false;
                    SetSkyColor(camera, UnlitSkyColor);
                    RenderSettings.ambientLight = new Color(1.2f, 1.2f, 1.2f);
                    Shader.SetGlobalFloat(_lightingManagerDarknessPropertyId, 0f);
                    break;
            }

            // The mode is stored only after every setting is applied, so listeners see the
            // finished state.
            _lightingVariant = mode;

            OnLightingModeChanged?.Invoke(mode);
        }
    }
}

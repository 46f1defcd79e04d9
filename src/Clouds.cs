/*
 * Controls clouds purely through global shader properties, so every material reading them changes
 * at once. Enabled and Opacity are kept locally and combined into the single opacity property,
 * while Scale and Speed live only in shader state.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace QuateRel;

public class Clouds : LazyManager<Clouds>
{
    private static readonly int _cloudOpacityPropertyId = Shader.PropertyToID("_CloudsOpacity");
    private static readonly int _cloudScalePropertyId = Shader.PropertyToID("_CloudsScale");
    private static readonly int _cloudSpeedPropertyId = Shader.PropertyToID("_CloudsSpeed");
    private static readonly int _cloudTexturePropertyId = Shader.PropertyToID("_CloudsTexture");

    /// <summary>
    /// Both this and _opacity feed InvalidateOpacity, so changing either re-uploads the combined
    /// value.
    /// </summary>
    private bool _enabled = true;

    private float _opacity = 1;

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (value != _enabled)
            {
                _enabled = value;
                InvalidateOpacity();
            }
        }
    }

    public float Opacity
    {
        get => _opacity;
        set
        {
            if (value != _opacity)
            {
                // Compared before clamping, so setting 3 while opacity is already 1 still stores 1
                // and re-uploads.
                _opacity = Mathf.Clamp01(value);
                InvalidateOpacity();
            }
        }
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    public float Scale
    {
        // Reads back the global shader value, so anything else writing this property is seen here
        // too.
        get => Shader.GetGlobalFloat(_cloudScalePropertyId);
        set => Shader.SetGlobalFloat(_cloudScalePropertyId, value);
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    public float Speed
    {
        get => Shader.GetGlobalFloat(_cloudSpeedPropertyId);
        set => Shader.SetGlobalFloat(_cloudSpeedPropertyId, value);
    }

    protected override void OnInitialize()
    {
        // No other member pushes the texture, so it must be set here; opacity is pushed last so
        // the shader matches the fields' initial values.
        Shader.SetGlobalTexture(_cloudTexturePropertyId, R.Textures.Clouds);
        Scale = 100;
        Speed = 2;
        InvalidateOpacity();
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    private void InvalidateOpacity()
    {
        Shader.SetGlobalFloat(_cloudOpacityPropertyId, _enabled.ToInt() * _opacity);
    }
}

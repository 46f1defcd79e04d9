/*
 * Blur parameters for the tilt-shift effect, with two shared presets and a lookup from the preset
 * enum.
 */
using System;

namespace QuateRel;

public struct TiltShiftSettings
{
    public static TiltShiftSettings Default = new()
    {
        BlurArea = 2.3f,
        MaxBlurSize = 5.2f,
    };

    public static TiltShiftSettings Strong = new()
    {
        BlurArea = 11,
        MaxBlurSize = 10,
    };

    public float BlurArea;

    public float MaxBlurSize;

    public static TiltShiftSettings FromPreset(TiltShiftPreset preset)
    {
        // Builds fresh values matching the static fields, so edits to those fields are not seen;
        // None means zero blur and unknown values throw.
        return preset switch
        {
            TiltShiftPreset.None => new TiltShiftSettings(),
            TiltShiftPreset.Default => new TiltShiftSettings { BlurArea = 2.3f, MaxBlurSize = 5.2f },
            TiltShiftPreset.Strong => new TiltShiftSettings { BlurArea = 11, MaxBlurSize = 10 },
            _ => throw new ArgumentException(),
        };
    }
}

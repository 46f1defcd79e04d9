/*
 * Holds station asset layout data: optional left, middle and right platforms whose widths count as
 * 0 when absent, a non-negative height, and length and width limits.
 */
using UnityEngine;

namespace QuateRel.Tracks.Rails {
public class RailStationSharedData : VehicleStationSharedData {
    private int _height;

    public int DefaultLength { get; private set; }
    public int DefaultWidth { get; private set; }

    public int Height {
        get => _height;
        set => _height = Mathf.Max(value, 0);
    }

    public RailStationPlatform LeftPlatform { get; set; }
    public int LeftPlatformWidth => LeftPlatform?.Width ?? 0;
    public int MaxLength { get; private set; }
    public int MaxWidth { get; private set; }
    public RailStationPlatform MiddlePlatform { get; set; }
    public int MiddlePlatformWidth => MiddlePlatform?.Width ?? 0;
    public int MinLength { get; private set; }
    public int MinWidth { get; private set; }
    public Rail Rail { get; set; }
    public RailStationPlatform RightPlatform { get; set; }
    public int RightPlatformWidth => RightPlatform?.Width ?? 0;

    public void SetLength(int? minLength, int? maxLength, int? defaultLength) {
        // Missing values default to 7, 50 and 13. The minimum is at least 1, the maximum at least
        // the minimum, and the default is clamped between them, so (null, 5, null) gives 7, 7 and
        // 7.
        MinLength = Mathf.Max(minLength ?? 7, 1);
        MaxLength = Mathf.Max(maxLength ?? 50, MinLength);
        DefaultLength = Mathf.Clamp(defaultLength ?? 13, MinLength, MaxLength);
    }

    public void SetWidth(int? minWidth, int? maxWidth, int? defaultWidth) {
        // Follows the same rule with defaults of 1, 8 and 1.
        MinWidth = Mathf.Max(minWidth ?? 1, 1);
        MaxWidth = Mathf.Max(maxWidth ?? 8, MinWidth);
        DefaultWidth = Mathf.Clamp(defaultWidth ?? 1, MinWidth, MaxWidth);
    }
}
}

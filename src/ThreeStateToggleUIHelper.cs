/*
 * Cycles the UI through full, indicators-only and hidden states by translating each state to and
 * from the UIManager layer mask, which is the only place the current state is kept.
 */
using System.ComponentModel;
using QuateRel.UI;

namespace QuateRel;

public static class ThreeStateToggleUIHelper
{
    private const int IndicatorsOnlyLayer = 6;

    private enum Visibility
    {
        Full,
        IndicatorsOnly,
        None,
    }

    /// <summary>
    /// True for both IndicatorsOnly and None.
    /// </summary>
    public static bool Hidden => CurrentVisibility != Visibility.Full;

    private static Visibility CurrentVisibility
    {
        get => GetVisibility(UIManager.Current.LayerMask);
        set => UIManager.Current.LayerMask = GetLayer(value);
    }

    public static bool HandleEsc()
    {
        // Returns true only when Escape was consumed to restore full UI, letting callers fall
        // through otherwise.
        if (CurrentVisibility != Visibility.Full)
        {
            CurrentVisibility = Visibility.Full;
            return true;
        }
        return false;
    }

    public static void Reset()
    {
        CurrentVisibility = Visibility.Full;
    }

    public static void Toggle()
    {
        CurrentVisibility = Helper.NextEnumValue(CurrentVisibility);
    }

    private static int GetLayer(Visibility visibility)
    {
        return visibility switch
        {
            Visibility.None => 2,
            Visibility.IndicatorsOnly => IndicatorsOnlyLayer,
            Visibility.Full => int.MaxValue,
            _ => throw new InvalidEnumArgumentException(),
        };
    }

    private static Visibility GetVisibility(int renderLayer)
    {
        // Any mask other than the two known values reads back as None, including the value
        // GetLayer writes for None.
        return renderLayer switch
        {
            IndicatorsOnlyLayer => Visibility.IndicatorsOnly,
            int.MaxValue => Visibility.Full,
            _ => Visibility.None,
        };
    }
}

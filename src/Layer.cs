/*
 * Names Unity layer indices with explicit values from 0 to 31; the first five match Unity's
 * built-in layers. Train and TrainWrecked alias Vehicles 8 and WreckedVehicles 9.
 */
namespace QuateRel
{
    public enum Layer
    {
        Default = 0,
        TransparentFx = 1,
        IgnoreRaycast = 2,
        Water = 4,
        UI = 5,
        Vehicles = 8,
        WreckedVehicles = 9,
        Buildings = 10,
        HiddenBuildings = 11,
        FakeShadows = 12,
        HiddenVehicles = 13,
        HiddenWreckedVehicles = 14,
        Signals = 15,
        SignalBlocks = 16,
        Wires = 27,
        PaletteEditorRaycastTarget = 28,
        UI2 = 29,
        Ignore = 30,
        PreviewRenderer = 31,
        Train = Vehicles,
        TrainWrecked = WreckedVehicles,
    }
}

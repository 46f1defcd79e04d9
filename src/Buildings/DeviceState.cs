/*
 * Lists four device states, with NoRecipe at 0 as the default.
 */
namespace QuateRel.Buildings
{
    public enum DeviceState
    {
        NoRecipe,
        WaitingForConsumeItem,
        Working,
        WaitingForOutputItem,
    }
}

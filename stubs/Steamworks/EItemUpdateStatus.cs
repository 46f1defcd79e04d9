// Stand-in for the Steamworks.NET API: EItemUpdateStatus, the stage of a Workshop item update.
namespace Steamworks
{
    public enum EItemUpdateStatus
    {
        k_EItemUpdateStatusInvalid,
        k_EItemUpdateStatusPreparingConfig,
        k_EItemUpdateStatusCommittingChanges
    }
}

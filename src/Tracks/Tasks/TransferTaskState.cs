/*
 * Phase of a transfer task: Idle, Unloading or Loading.
 */
namespace QuateRel.Tracks.Tasks;

public enum TransferTaskState
{
    Idle,
    Unloading,
    Loading
}

/*
 * A transfer task that only unloads: its constructor turns loading off and sets partial unloading,
 * and its status text follows the unload mode.
 */
namespace QuateRel.Tracks.Tasks
{
    public class UnloadTask : TransferTask
    {
        public UnloadTask(VehicleStationTask parentTask) : base(parentTask)
        {
            LoadMode = TransferMode.None;
            UnloadMode = TransferMode.Partial;
        }

        public override DisplayString Status
        {
            get
            {
                // Full shows the waiting-for-full-unload text; None gives no status.
                switch (UnloadMode)
                {
                    case TransferMode.Partial:
                        return S.Unloading;
                    case TransferMode.Full:
                        return S.WaitingForFullUnload;
                    default:
                        return null;
                }
            }
        }
    }
}

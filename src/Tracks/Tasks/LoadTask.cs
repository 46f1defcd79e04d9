/*
 * A transfer step that only loads: the constructor sets loading to Partial and unloading to None.
 * The status text follows LoadMode, so setting it to Full shows the wait-for-full-load message.
 */
namespace QuateRel.Tracks.Tasks
{
	public class LoadTask : TransferTask
    {
        public LoadTask(VehicleStationTask parentTask) : base(parentTask)
        {
            LoadMode = TransferMode.Partial;
            UnloadMode = TransferMode.None;
        }

        public override DisplayString Status
        {
            get
            {
                switch (LoadMode)
                {
                    case TransferMode.Partial:
                        return S.Loading;
                    case TransferMode.Full:
                        return S.WaitingForFullLoad;
                    // Any other LoadMode, such as None, gives no status text.
                    default:
                        return null;
                }
            }
        }
    }
}

using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Notifications
{
    /// <summary>
    /// Opens the store window of a city demand. The store is saved by building id; a removed store
    /// or one without a demand makes Act do nothing.
    /// </summary>
    public class GoToDemandNotificationAction : INotificationAction
    {
        private int _storeId;

        public GoToDemandNotificationAction()
        {
        }

        public GoToDemandNotificationAction(Store store)
        {
            _storeId = store.Id;
        }

        public void Act()
        {
            if (LazyManager<BuildingManager>.Current.FindById(_storeId) is Store store && store.Demand != null)
            {
                StoreWindow.ShowUnique(store.Demand);
                GameCameraViewHelper.TryGoTo(store);
            }
        }

        public void Read(StateBinaryReader reader)
        {
            _storeId = reader.ReadInt();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_storeId);
        }
    }
}

/*
 * A notification action that reopens a city's window, keeping only the city's id so that the
 * action survives save and load.
 */
using QuateRel.Cities;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Notifications
{
    /// <summary>
    /// Opens the window of a city. The city is saved by id.
    /// </summary>
    public class GoToCityNotificationAction : INotificationAction
    {
        private int _cityId;

        /// <summary>
        /// Kept parameterless because loading creates the action through Activator.CreateInstance
        /// and then calls Read.
        /// </summary>
        public GoToCityNotificationAction()
        {
        }

        public GoToCityNotificationAction(City city)
        {
            _cityId = city.Id;
        }

        public void Act()
        {
            var city = Manager<CityManager>.Current.FindById(_cityId);
            // If CityManager no longer has the city when the action runs, Act does nothing.
            if (city != null)
            {
                CityWindow.ShowUnique(city);
            }
        }

        public void Read(StateBinaryReader reader)
        {
            _cityId = reader.ReadInt();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_cityId);
        }
    }
}
